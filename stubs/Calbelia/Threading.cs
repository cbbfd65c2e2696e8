// Stand-in for the maker's Calbelia.Threading library: a queue that runs jobs one at a time, in order, on its own thread. Also Calbelia.Delegates, Calbelia.FatalException and Calbelia.Net.Sockets.SocketServices.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Calbelia.Threading
{
	/// <summary>Arguments of a job's Canceled event.</summary>
	public class OperationCanceledEventArgs : EventArgs
	{
		public OperationCanceledEventArgs(Exception exception) { }
	}

	public delegate void OperationCanceledEventHandler(object sender, OperationCanceledEventArgs e);

	/// <summary>A unit of work run by a BatchQueue, with its life-cycle steps and events.</summary>
	public interface IJob
	{
		string Id { get; }
		bool Running { get; }
		void Run();
		void Add();
		void Start();
		void Finish();
		void UserCancel();
		void ErrorCancel(Exception e);
		event EventHandler Added;
		event EventHandler Started;
		event EventHandler Finished;
		event OperationCanceledEventHandler Canceled;
	}

	/// <summary>Base job: the life-cycle steps keep Running up to date and raise the events.</summary>
	public abstract class AbstractJob
	{
		protected AbstractJob(string id) { Id = id; }

		public string Id { get; private set; }
		public bool Running { get; private set; }
		public abstract bool CancelRequested { set; }
		public abstract void Run();

		public event EventHandler Added;
		public event EventHandler Started;
		public event EventHandler Finished;
		public event OperationCanceledEventHandler Canceled;

		public void Add() { Added?.Invoke(this, EventArgs.Empty); }

		public void Start()
		{
			Running = true;
			Started?.Invoke(this, EventArgs.Empty);
		}

		public void Finish()
		{
			Running = false;
			Finished?.Invoke(this, EventArgs.Empty);
		}

		public void UserCancel()
		{
			Running = false;
			Canceled?.Invoke(this, new OperationCanceledEventArgs(null));
		}

		public void ErrorCancel(Exception e)
		{
			Running = false;
			Canceled?.Invoke(this, new OperationCanceledEventArgs(e));
		}
	}

	/// <summary>
	/// Runs its jobs one after the other, in the order added, on one thread of its own. A job that
	/// throws is ended with ErrorCancel. Count is the number of jobs still waiting (the running
	/// one not included).
	/// </summary>
	public sealed class BatchQueue : IDisposable
	{
		private readonly Queue<IJob> m_jobs = new Queue<IJob>();
		private readonly object m_syncRoot = new object();
		private readonly Thread m_thread;
		private bool m_stopping;

		public BatchQueue(string name, ThreadPriority priority, bool isBackground)
		{
			m_thread = new Thread(Loop) { Name = name, Priority = priority, IsBackground = isBackground };
		}

		public object SyncRoot { get { return m_syncRoot; } }

		public int Count { get { lock (m_syncRoot) return m_jobs.Count; } }

		/// <summary>Culture the jobs run under; set it before Start.</summary>
		public CultureInfo CurrentUICulture
		{
			get { return m_thread.CurrentUICulture; }
			set { m_thread.CurrentUICulture = value; }
		}

		public void Start() { m_thread.Start(); }

		public void Add(IJob job)
		{
			lock (m_syncRoot)
			{
				m_jobs.Enqueue(job);
				job.Add();
				Monitor.Pulse(m_syncRoot);
			}
		}

		/// <summary>Takes every waiting job off the queue, marks it canceled and raises its Canceled event.</summary>
		public void CancelPendingJobs()
		{
			IJob[] pending;
			lock (m_syncRoot)
			{
				pending = m_jobs.ToArray();
				m_jobs.Clear();
			}
			foreach (IJob job in pending)
			{
				if (job is ICancelable cancelable) cancelable.CancelRequested = true;
				job.UserCancel();
			}
		}

		/// <summary>Cancels the waiting jobs and stops the thread once the running job is over.</summary>
		public void Dispose()
		{
			CancelPendingJobs();
			lock (m_syncRoot)
			{
				m_stopping = true;
				Monitor.Pulse(m_syncRoot);
			}
			if (m_thread.IsAlive && Thread.CurrentThread != m_thread) m_thread.Join();
		}

		private void Loop()
		{
			while (true)
			{
				IJob job;
				lock (m_syncRoot)
				{
					while (m_jobs.Count == 0 && !m_stopping) Monitor.Wait(m_syncRoot);
					if (m_stopping) return;
					job = m_jobs.Dequeue();
				}
				try
				{
					job.Start();
					job.Run();
				}
				catch (Exception e)
				{
					job.ErrorCancel(e);
					continue;
				}
				job.Finish();
			}
		}
	}
}

namespace Calbelia
{
	/// <summary>Runs a handler on a thread-pool thread.</summary>
	public static class Delegates
	{
		public delegate void ObjectHandler(object state);

		public static void AsyncInvoke(ObjectHandler handler, object state)
		{
			System.Threading.ThreadPool.QueueUserWorkItem(delegate(object s) { handler(s); }, state);
		}
	}

	/// <summary>Lets the exceptions that no code can recover from go on.</summary>
	public static class FatalException
	{
		public static void Rethrow(Exception exception)
		{
			if (exception is OutOfMemoryException || exception is StackOverflowException || exception is System.Threading.ThreadAbortException)
			{
				throw exception;
			}
		}
	}
}

namespace Calbelia.Net.Sockets
{
	/// <summary>Handles a socket error: it is logged, the caller has already undone its work.</summary>
	public static class SocketServices
	{
		public static void Process(System.Net.Sockets.SocketException exception)
		{
			Console.Error.WriteLine("Socket error: " + exception.Message);
		}
	}
}

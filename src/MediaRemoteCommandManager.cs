/*
 * Registers remote commands by id and runs them one at a time as jobs on a single background
 * BatchQueue. ProcessCommand wraps a command in a CommandJob, hooks its events and queues it, but
 * drops a non-stackable command while the queue is not empty. A manual-reset event tracks the
 * running job: it is cleared when a job starts and set when a job finishes or is canceled, and
 * CommandProcessed is raised at that point. ShutDown cancels the pending jobs and then blocks on
 * that event until the current job ends.
 */
using System;
using System.Threading;

using Calbelia.Diagnostics.Log;

using Calbelia.Threading;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	public sealed class MediaRemoteCommandManager : Disposable, IMediaRemoteCommandManager
	{
		private BatchQueue m_commandsQueue;
        private ManualResetEvent m_commandJobOver;
		private CommandCollection m_commands;

        public MediaRemoteCommandManager()
		{
			m_commands = new CommandCollection();

			// The event is created unsignaled and set at once, so a wait made before any job has
			// started returns immediately.
			m_commandJobOver = new ManualResetEvent(false);
            m_commandJobOver.Set();

			m_commandsQueue = new BatchQueue("CommandManagerBatchQueue", ThreadPriority.Normal, false);
			m_commandsQueue.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			m_commandsQueue.Start();
		}

		protected override void Dispose(bool disposing)
		{
			Log.LogMethodEntry(disposing);

			if (disposing == true)
			{
				// Commands are disposed before the queue that runs them.
				foreach (IMediaRemoteCommand command in Commands)
				{
					command.Dispose();
				}

				m_commandsQueue.Dispose();
				m_commandJobOver.Close();
			}

			Log.LogMethodExit();
		}

		public IMediaRemoteCommand[] Commands
		{
			get
			{
				// Returns a copy, so later Add calls do not change an array that was already
				// handed out.
				IMediaRemoteCommand[] commands = new IMediaRemoteCommand[m_commands.Count];
				m_commands.CopyTo(commands, 0);

				return commands;
			}
		}

        public void Add(string id, IMediaRemoteCommand command)
        {
            m_commands.Add(id, command);
            // Once registered, the command gets a reference back to this manager.
            command.Manager = this;
        }

        public IMediaRemoteCommand GetCommand(string id)
        {
            return m_commands[id];
        }
        
        public void ProcessCommand(IMediaRemoteCommand command)
		{
            IJob job;
			lock (m_commandsQueue.SyncRoot)
			{
				// The check and the Add happen under the queue's SyncRoot, so concurrent
				// ProcessCommand calls cannot interleave between them. With one job queued, a
				// non-stackable command is ignored without notice, while a stackable one is added
				// behind it.
				if (command.Stackable == false && m_commandsQueue.Count > 0)
				{
					return;
				}

                job = new CommandJob(command);
                // Handlers are attached before the job is queued, so its Started event cannot be
                // missed.
                job.Started += new EventHandler(OnCommandJobStarted);
                job.Canceled += new OperationCanceledEventHandler(OnCommandJobCanceled);
                job.Finished += new EventHandler(OnCommandJobFinished);

				m_commandsQueue.Add(job);
			}
		}

        public void ShutDown()
        {
            // Pending jobs are canceled first, so the wait covers only the job already running.
            CancelPendingCommands();
            WaitCurrentCommandFinished();
        }

        public void CancelPendingCommands()
        {
            m_commandsQueue.CancelPendingJobs();
        }

        private void OnCommandJobStarted(object sender, EventArgs e)
        {
            m_commandJobOver.Reset();
        }

        private void OnCommandJobCanceled(object sender, OperationCanceledEventArgs e)
        {
            m_commandJobOver.Set();
            RaiseCommandProcessed();
        }

        private void OnCommandJobFinished(object sender, EventArgs e)
        {
            m_commandJobOver.Set();
            RaiseCommandProcessed();
        }

        private void WaitCurrentCommandFinished()
        {
            // Blocks with no timeout until the running job finishes or is canceled.
            m_commandJobOver.WaitOne();
        }

        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        private class CommandJob : AbstractJob, IJob, Calbelia.ICancelable
        {
            private IMediaRemoteCommand m_command;
            private bool m_cancelRequested;

            public CommandJob(IMediaRemoteCommand command)
                : base(command.Id)
            {
                m_command = command;
            }

            public override void Run()
            {
                // A job whose cancel was requested before it runs returns without executing its
                // command.
                if (m_cancelRequested == true)
                {
                    return;
                }

                m_command.Execute();
            }

            public override bool CancelRequested
            {
                set { m_cancelRequested = value; }
            }

            public IMediaRemoteCommand Command
            {
                get { return m_command; }
            }

            #region IJob Members

            /// <summary>
            /// The explicit IJob members forward to the AbstractJob members of the same name.
            /// </summary>
            void IJob.Add()
            {
                Add();
            }

            void IJob.Start()
            {
                Start();
            }

            void IJob.Finish()
            {
                Finish();
            }

            void IJob.UserCancel()
            {
                UserCancel();
            }

            void IJob.ErrorCancel(Exception e)
            {
                ErrorCancel(e);
            }

            string IJob.Id
            {
                get { return Id; }
            }

            event EventHandler IJob.Added
            {
                add { Added += value; }
                remove { Added -= value; }
            }

            event EventHandler IJob.Started
            {
                add { Started += value; }
                remove { Started -= value; }
            }

            event EventHandler IJob.Finished
            {
                add { Finished += value; }
                remove { Finished -= value; }
            }

            event OperationCanceledEventHandler IJob.Canceled
            {
                add { Canceled += value; }
                remove { Canceled -= value; }
            }

            bool IJob.Running
            {
                get { return Running; }
            }

            #endregion
        }

        public event EventHandler CommandProcessed;

        private void RaiseCommandProcessed()
        {
            if (CommandProcessed != null)
            {
                CommandProcessed(this, EventArgs.Empty);
            }
        }
	}
}

/*
 * Root of every remote command. Execute with parameters queues a copy of the command that carries
 * those parameters on the manager; the manager's job later calls Execute without parameters, which
 * each kind of command runs its own way. Commit and Rollback do nothing here.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Base of the remote commands: id, manager, parameters, stackable flag and waiting screen flag.
	/// </summary>
	internal abstract class CommandBase : IMediaRemoteCommand
	{
		#region Fields
		/// <summary>
		/// The device the command acts upon.
		/// </summary>
		private AtlantaMediaRemoteDevice m_mediaRemote;

		/// <summary>
		/// True when the command may last long, so the remote shows its waiting screen meanwhile.
		/// </summary>
		protected bool m_mayLastLong;

		/// <summary>
		/// False when the command is dropped if it arrives while another command runs.
		/// </summary>
		private bool m_stackable;

		/// <summary>
		/// Parameters of this run: the query or menu id (routed), or the media item and its index (direct).
		/// </summary>
		protected object[] m_parameters = new object[0];

		private IMediaRemoteCommandManager m_manager;

		[NonSerialized]
		protected static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
		#endregion

		#region Constructors
		protected CommandBase(AtlantaMediaRemoteDevice mediaRemote, bool mayLastLong)
			: this(mediaRemote, mayLastLong, true)
		{
		}

		protected CommandBase(AtlantaMediaRemoteDevice mediaRemote, bool mayLastLong, bool stackable)
		{
			m_mediaRemote = mediaRemote;
			m_mayLastLong = mayLastLong;
			m_stackable = stackable;
		}
		#endregion

		#region IMediaRemoteCommand
		/// <summary>
		/// The command id: the class name.
		/// </summary>
		public abstract string Id { get; }

		public IMediaRemoteCommandManager Manager
		{
			get { return m_manager; }
			set { m_manager = value; }
		}

		public bool Stackable
		{
			get { return m_stackable; }
		}

		/// <summary>
		/// Queues the command with these parameters. The registered command is shared, so a copy
		/// holding the parameters is queued: a second request cannot change the parameters of one
		/// that waits in the queue.
		/// </summary>
		public void Execute(params object[] parameters)
		{
			CommandBase command = (CommandBase)MemberwiseClone();
			command.m_parameters = (parameters == null ? new object[0] : parameters);
			m_manager.ProcessCommand(command);
		}

		/// <summary>
		/// Runs the command now, on the calling thread (the manager's queue).
		/// </summary>
		public abstract void Execute();

		public virtual void Commit()
		{
		}

		public virtual void Rollback()
		{
		}

		public virtual void Dispose()
		{
		}
		#endregion

		/// <summary>
		/// The device the command acts upon.
		/// </summary>
		protected AtlantaMediaRemoteDevice MediaRemote
		{
			get { return m_mediaRemote; }
		}

		public override string ToString()
		{
			return Id;
		}
	}
}

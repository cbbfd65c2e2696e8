/*
 * Base for sound commands that wraps each concrete DoExecute in a fixed sequence: show the
 * remote's waiting screen when the command was built with mayLastLong, run DoExecute, then Commit.
 * Socket failures, audio-controller failures and other unexpected exceptions are logged and rolled
 * back instead of leaving Execute. A device-not-available failure is only logged. Commit and
 * Rollback each call the base version first and then hide the waiting screen under the same flag,
 * so a screen shown by Execute is removed after success or rollback. Subclasses reach audio
 * through SoundController, which reads the remote's controller on every access.
 */
using Calbelia.StreamPoint.Audio;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Command base for all the sound related commands. This also can check for the SoundController.
	/// </summary>
	internal abstract class AudioCommand : CommandBase
	{
		#region Constructors
		/// <summary>
		/// Initialize a new instance of <see cref="AudioCommand"/> class.
		/// </summary>
		public AudioCommand(AtlantaMediaRemoteDevice mediaRemote, bool mayLastLong)
			: base(mediaRemote, mayLastLong)
		{
		}
		#endregion

		#region DoExecute Impl
		/// <summary>
		/// All sub-type should implement this method which holds the actual implementation for executing the command.
		/// </summary>
		protected abstract void DoExecute();
		#endregion

		#region Execute Impl
		/// <summary>
		/// Template method. Executes the given command if the SoundController is available.
		/// </summary>
		public sealed override void Execute()
		{
			AudioCommand.Log.MethodEntry();

			if (m_mayLastLong)
				this.MediaRemote.ShowWaitingScreen();

			try
			{
				// Commit runs only when DoExecute returns without throwing; a throw goes straight
				// to the matching catch.
				DoExecute();
				Commit();
			}
			catch (System.Net.Sockets.SocketException ex)
			{
				AudioCommand.Log.LogWarning(ex);
				Rollback();
				// The socket exception is passed on only after Rollback, so when mayLastLong was
				// set the waiting screen is already hidden by then.
				Calbelia.Net.Sockets.SocketServices.Process(ex);
			}
			catch (AudioControllerNotAvailableException ex)
			{
				// this should never happen as we check the audio controller
				// status before constructing this commmand instance, but
				// just incase.
				AudioCommand.Log.LogWarning(ex);
				Rollback();
			}			
			catch (Calbelia.IO.DeviceNotAvailableException ex)
			{
				// it is quite possible we were trying to communicate with the remote
				// when it disconnected.
				AudioCommand.Log.LogWarning(ex);
			}
			catch (System.Exception ex)
			{
				// The rethrow helper runs before logging and rollback, so if it throws, neither of
				// the next two lines runs for that exception.
				Calbelia.FatalException.Rethrow(ex);
				AudioCommand.Log.Error(ex);
				Rollback();
			}
			finally
			{
				AudioCommand.Log.MethodExit();
			}
		}
		#endregion

		#region Commit Impl
		/// <summary>
		/// Template method. Allows the command to commit changes to state as needed.
		/// </summary>
		public sealed override void Commit()
		{
			base.Commit();

			if (m_mayLastLong)
				this.MediaRemote.HideWaitingScreen();
		}
		#endregion

		#region Rollback Impl
		/// <summary>
		/// Template method. Allows the command to rollback changes to state as needed.
		/// </summary>
		public sealed override void Rollback()
		{
			base.Rollback();

			if (m_mayLastLong)
				this.MediaRemote.HideWaitingScreen();
		}
		#endregion

		#region public properties

		protected ISoundController SoundController
		{
			get { return this.MediaRemote.SoundController; }
		}

		#endregion
	}	
}

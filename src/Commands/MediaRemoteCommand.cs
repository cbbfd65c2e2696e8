/*
 * Base of the commands that act on the remote itself (menus, settings, keystrokes). Execute shows
 * the waiting screen when the command may last long, runs DoExecute and commits; a failure is
 * logged and rolled back so the command queue keeps running.
 */
using System;

using Calbelia.Win32.Constants;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Command run by the remote: DoExecute holds the work of each command.
	/// </summary>
	internal abstract class MediaRemoteCommand : CommandBase
	{
		#region Constructors
		protected MediaRemoteCommand(AtlantaMediaRemoteDevice mediaRemote, bool mayLastLong)
			: base(mediaRemote, mayLastLong)
		{
		}

		protected MediaRemoteCommand(AtlantaMediaRemoteDevice mediaRemote, bool mayLastLong, bool stackable)
			: base(mediaRemote, mayLastLong, stackable)
		{
		}
		#endregion

		/// <summary>
		/// The work of the command; parameters are in m_parameters.
		/// </summary>
		protected abstract void DoExecute();

		/// <summary>
		/// Runs DoExecute between the waiting screen's show and hide, then commits.
		/// </summary>
		public override void Execute()
		{
			if (m_mayLastLong)
				MediaRemote.ShowWaitingScreen();

			try
			{
				DoExecute();
				Commit();
			}
			catch (Exception ex)
			{
				Log.Error(ex);
				Rollback();
			}
			finally
			{
				if (m_mayLastLong)
					MediaRemote.HideWaitingScreen();
			}
		}

		/// <summary>
		/// Sends a key press to the PC, as the keyboard's media keys do.
		/// </summary>
		protected void SendVirtualKey(VirtualKey key)
		{
			Calbelia.Win32.Helpers.Keyboard.SendVirtualKey(key);
		}
	}
}

/*
 * Opens a track in one of two ways chosen by the user preference. With Beep it sends
 * event 0x41 only. Otherwise it sends event 0x51 and then runs the inherited DJ list
 * replace-and-play. Without a device handle it logs a warning and does nothing.
 */
using System.Collections.Generic;

using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Vmm;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Media;
using Calbelia.Xml;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// OpenTrack implementation
	/// </summary>
	internal sealed class OpenTrack : ReplaceDJListAndPlay
	{
		public static readonly string CommandId = typeof(OpenTrack).Name;
		public override string Id { get { return CommandId; } }
		
		/// <summary>
		/// Construction of a OpenTrack command
		/// </summary>
        /// <param name="mediaRemote">The media player remote object instance</param>
        public OpenTrack(
			AtlantaMediaRemoteDevice mediaRemote,           
			MusicRepository musicRepository,
			IMediaPlayer mediaPlayer,
			StreamingNotifier streamingNotifier)
			: base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier)
		{
			// Nothing to do
		}

		/// <summary>
		/// Executes the OpenTrack command on the client.
		/// Depending on the user preference, either only sends the open event to the device,
		/// or sends the play event and then replaces the DJ List and plays.
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();

			// The check must come first, because both branches send an event through this handle.
			if (MediaRemote.AtlantaMediaRemote == null)
			{
				Log.Warning("MediaRemote.AtlantaMediaRemote is null");
				return;
			}

			if (UserPreferences.OpenTrackAction == OpenTrackAction.Beep)
			{
				// keep old behaviour
				MediaRemote.AtlantaMediaRemote.BeginSendEvent(
					0x41,
					new byte[] { 0x00, 0x00, 0x00 });
			}
			else
			{
				// send event 0x51 right away, then replace the DJ List and play
				MediaRemote.AtlantaMediaRemote.BeginSendEvent(
					0x51,
					new byte[] { 0x32, 0x32, 0x00, 0x00 });

				// The inherited replace-and-play runs only in this branch, after the event has
				// been queued.
				base.DoExecute();
			}

			Log.MethodExit();
		}
	}
}

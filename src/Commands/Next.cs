/*
 * Advances the shared player to the next track of the current list and starts playing from the new
 * position. DoExecute does nothing when a radio is current or the position is already at the last
 * index. Otherwise it runs this class's TrackStopped override, then stops and advances the player
 * under its SyncRoot. It then clears the static radio flag and asks the base class to play from
 * the current position. Skip moves to the following track, and Retry steps back one position and
 * runs the command again with its saved parameters.
 */
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Radio;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Transactions;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region Next Command
	/// <summary>
	/// Represent a Next Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.Next">
	///		&lt;Dependencies>
	///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///			&lt;Dependency id="MusicRepository" propertyName="MusicRepository:Calbelia.StreamPoint.Media.MusicRepository"/>
	///			&lt;Dependency id="MediaPlayer" propertyName="MediaPlayer:Calbelia.StreamPoint.Media.IMediaPlayer"/>
	///			&lt;Dependency id="StreamingNotifier" propertyName="StreamingNotifier:Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.StreamingNotifier"/>
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class Next : MediaPlayerCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		/// <param name="musicRepository">Reference to the music repository</param>
		/// <param name="mediaPlayer">Reference to the media player</param>
		/// <param name="streamingNotifier"> Reference to the streaming notifier</param>
		public Next(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier) :
            base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false)
		{
			
		}
		#endregion
		
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(Next).Name;

		/// <summary>
		/// Id of the command
		/// </summary>
		public override string Id{
			get{
				return CommandId;
			}
		}
		#endregion		

		/// <summary>
		/// Do execute command
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();
			
			// Get current radio (may be null)
			Calbelia.StreamPoint.Media.Radio currentRadio = m_mediaPlayer.CurrentRadio;

			// Get current index
			int currentIndex = m_mediaPlayer.CurrentPosition;

			// Get number of tracks in media player current tracks list
			int trackCount = m_mediaPlayer.Tracks.Count;

			// If playing a Radio, do nothing
			if (currentRadio != null)
				return;

			// If currently playing the last track of the playing DJ list, do nothing
			if (currentIndex >= trackCount - 1)
				return;

			// With five tracks, positions 0 to 3 reach this point. Position 4 returned above
			// because 4 >= 5 - 1, and an empty list returns for any position 0 or higher.
			// TrackStopped runs before Stop and Next, while the player still points at the track
			// being left.
			TrackStopped();

			lock(m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Stop();
				m_mediaPlayer.Next();
			}
			// This flag is static on MediaPlayerCommand, so clearing it affects every command
			// instance, not only this one.
			MediaPlayerCommand.m_playingARadio = false;

			PlayDJListFromCurrentPositionWhenDJListNotDisplayed ();						

			Log.MethodExit();
		}

		/// <summary>
		/// Track stopped event
		/// </summary>
		protected override void TrackStopped() 
		{
			// Unmarks the previous item in every case. The stop-related display changes happen
			// only when LastPosition is the last index of the list.
			Log.MethodEntry();
	     	
			// Update the corresponding item in playing DJ list
			UnmarkPreviousTrackInDJList();

			// Should we display "Stop" functionnality?
			// If it is the last track of the DJ List, yes. Otherwise, no.
			if (m_mediaPlayer.LastPosition != (m_mediaPlayer.Tracks.Count - 1))
				return;
			else
			{
				// Reached only when LastPosition equals Tracks.Count - 1, for example 4 in a
				// five-track list. The status is set to NotConnected, the status text is emptied,
				// the now-playing view is closed and the stop menus are shown.
				UpdatePlayStatus(StreamingStatus.NotConnected);
				UpdateStatusBarText(string.Empty);
				CloseCurrentNowPlaying();
                ChangeAndDisplayStopPlayingDJListMenus();
			}

			Log.MethodExit();
		}		
		
		/// <summary>
		/// Called when the current track must be skipped
		/// </summary>
		protected override void Skip() 
		{
			Log.MethodEntry();
			// Skipping uses the base PlayNextTrack rather than DoExecute, so the last-track and
			// radio checks above do not apply.
			PlayNextTrack();
			Log.MethodExit();
		}

		/// <summary>
		/// Called when the command must be retried
		/// </summary>
		protected override void Retry() 
		{
			Log.MethodEntry();
			
			lock(m_mediaPlayer.SyncRoot)
			{
				// Moving back one position first means the Next call in DoExecute lands on the
				// same target track again.
				m_mediaPlayer.Previous();
			}

			// Reruns with the parameters of the attempt that failed.
			Execute(m_parameters);

			Log.MethodExit();
		}
	}
	#endregion
}

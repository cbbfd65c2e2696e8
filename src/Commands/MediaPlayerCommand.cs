/*
 * Base of the commands that drive the media player. It holds the player, the library and the
 * streaming notifier, and offers the steps the commands share: playing the DJ list from the
 * current position or a radio, and keeping the remote's DJ list, status bar, play status and Now
 * Playing screen in step with the player. While it runs, a command is the notifier's executing
 * command and so receives the player's streaming events; the last one run keeps them.
 */
using System;

using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Command acting on the media player and the remote's DJ list.
	/// </summary>
	internal abstract class MediaPlayerCommand : MediaRemoteCommand
	{
		#region Fields
		protected IMediaPlayer m_mediaPlayer;
		protected MusicRepository m_repository;
		protected StreamingNotifier m_streamingNotifier;

		/// <summary>
		/// True while a radio, not a DJ list track, is what plays. Shared by all commands.
		/// </summary>
		protected static bool m_playingARadio;

		/// <summary>
		/// True while a paused track must restart on the audio output chosen since the pause.
		/// Cleared when the DJ list restarts from the top.
		/// </summary>
		protected static bool m_restartAfterPause;
		#endregion

		#region Constructors
		protected MediaPlayerCommand(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository,
			IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier, bool mayLastLong)
			: this(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, mayLastLong, true)
		{
		}

		protected MediaPlayerCommand(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository,
			IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier, bool mayLastLong, bool stackable)
			: base(mediaRemote, mayLastLong, stackable)
		{
			m_repository = musicRepository;
			m_mediaPlayer = mediaPlayer;
			m_streamingNotifier = streamingNotifier;
		}
		#endregion

		/// <summary>
		/// Makes this command the receiver of the streaming events, then runs it.
		/// </summary>
		public override void Execute()
		{
			m_streamingNotifier.ExecutingCommand = this;
			base.Execute();
		}

		#region Playing
		/// <summary>
		/// Plays the DJ list from the player's current position and shows Now Playing.
		/// </summary>
		protected void PlayDJListFromCurrentPosition()
		{
			PlayFromCurrentPosition(true);
		}

		/// <summary>
		/// Plays the DJ list from the player's current position; Now Playing is shown only when
		/// the user is not browsing the DJ list, where the mark on the playing track is enough.
		/// </summary>
		protected void PlayDJListFromCurrentPositionWhenDJListNotDisplayed()
		{
			PlayFromCurrentPosition(!MediaRemote.UserIsInDJList);
		}

		private void PlayFromCurrentPosition(bool displayNowPlaying)
		{
			lock (m_mediaPlayer.SyncRoot)
			{
				// An empty DJ list has nothing to play.
				if (m_mediaPlayer.CurrentTrack == null)
				{
					DisplayStopped();
					return;
				}
				m_mediaPlayer.Play();
			}
			m_playingARadio = false;
			m_streamingNotifier.PlayingCommand = this;

			TrackPlaying();
			if (displayNowPlaying)
			{
				DisplayNowPlaying();
			}
		}

		/// <summary>
		/// Skips to the next track of the DJ list, or stops after the last one.
		/// </summary>
		protected void PlayNextTrack()
		{
			UnmarkPreviousTrackInDJList();
			lock (m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Stop();
				if (m_mediaPlayer.CurrentPosition >= m_mediaPlayer.Tracks.Count - 1)
				{
					DisplayStopped();
					return;
				}
				m_mediaPlayer.Next();
			}
			PlayDJListFromCurrentPositionWhenDJListNotDisplayed();
		}

		/// <summary>
		/// Skips back to the previous track of the DJ list, or stops at the first one.
		/// </summary>
		protected void PlayPreviousTrack()
		{
			UnmarkPreviousTrackInDJList();
			lock (m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Stop();
				if (m_mediaPlayer.CurrentPosition <= 0)
				{
					DisplayStopped();
					return;
				}
				m_mediaPlayer.Previous();
			}
			PlayDJListFromCurrentPositionWhenDJListNotDisplayed();
		}

		/// <summary>
		/// Plays an internet radio instead of the DJ list and shows Now Playing.
		/// </summary>
		protected void PlayInternetRadio(Calbelia.StreamPoint.Media.Radio radio)
		{
			lock (m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Stop();
				m_mediaPlayer.Play(radio);
			}
			m_playingARadio = true;
			m_streamingNotifier.PlayingCommand = this;

			RadioPlaying();
			DisplayNowPlaying();
		}
		#endregion

		#region Play state shown on the remote
		protected void TrackPlaying()
		{
			UpdatePlayStatus(StreamingStatus.Playing);
			MarkCurrentTrackInDJList();
			MediaRemote.ChangeMenuSwitch(MenuSwitch.DJList.Id, MenuSwitch.DJList.Branch.Streaming.Id);
			UpdateStatusBarText();
		}

		protected void TrackPaused()
		{
			UpdatePlayStatus(StreamingStatus.Paused);
			UpdateStatusBarText();
		}

		protected void RadioPlaying()
		{
			UpdatePlayStatus(StreamingStatus.Playing);
			MediaRemote.ChangeMenuSwitch(MenuSwitch.DJList.Id, MenuSwitch.DJList.Branch.Streaming.Id);
			UpdateStatusBarText();
		}

		protected void RadioPaused()
		{
			UpdatePlayStatus(StreamingStatus.Paused);
			UpdateStatusBarText();
		}

		/// <summary>
		/// The track that played is left: its mark goes and the remote shows that nothing plays.
		/// </summary>
		protected virtual void TrackStopped()
		{
			UnmarkPreviousTrackInDJList();
			DisplayStopped();
		}

		/// <summary>
		/// Shows on the remote that nothing plays.
		/// </summary>
		private void DisplayStopped()
		{
			UpdatePlayStatus(StreamingStatus.NotConnected);
			UpdateStatusBarText(string.Empty);
			CloseCurrentNowPlaying();
			ChangeAndDisplayStopPlayingDJListMenus();
		}

		protected void UpdatePlayStatus(StreamingStatus status)
		{
			MediaRemote.UpdatePlayStatus(status);
		}

		/// <summary>
		/// Shows the radio or track that is current on the status bar.
		/// </summary>
		protected void UpdateStatusBarText()
		{
			MediaItem current = (m_playingARadio ? (MediaItem)m_mediaPlayer.CurrentRadio : m_mediaPlayer.CurrentTrack);
			UpdateStatusBarText(current == null ? string.Empty : current.ToString());
		}

		protected void UpdateStatusBarText(string text)
		{
			MediaRemote.UpdateStatusBarText(text);
		}

		protected void DisplayNowPlaying()
		{
			MediaRemote.DisplayNowPlaying();
		}

		protected void CloseCurrentNowPlaying()
		{
			MediaRemote.CloseNowPlaying();
		}

		/// <summary>
		/// Switches the DJ list menus to their not-streaming branch.
		/// </summary>
		protected void ChangeAndDisplayStopPlayingDJListMenus()
		{
			MediaRemote.ChangeMenuSwitch(MenuSwitch.DJList.Id, MenuSwitch.DJList.Branch.NotStreaming.Id);
		}
		#endregion

		#region DJ list shown on the remote
		/// <summary>
		/// Replaces the remote's DJ list with these tracks (null: empty list).
		/// </summary>
		protected void RefreshDJList(MusicTrackCollection tracks)
		{
			MediaRemote.RefreshDJList(tracks);
		}

		protected void AppendToDJList(MusicTrackCollection tracks)
		{
			MediaRemote.AppendToDJList(tracks);
		}

		protected void MarkCurrentTrackInDJList()
		{
			MediaRemote.MarkTrackInDJList(m_mediaPlayer.CurrentPosition, true);
		}

		/// <summary>
		/// Removes the mark of the track that played last.
		/// </summary>
		protected void UnmarkPreviousTrackInDJList()
		{
			MediaRemote.MarkTrackInDJList(m_mediaPlayer.LastPosition, false);
		}
		#endregion

		#region Failing track
		/// <summary>
		/// True when a failing track cannot be skipped: there is no next track.
		/// </summary>
		protected virtual bool SkipDisabled()
		{
			return m_mediaPlayer.CurrentPosition >= m_mediaPlayer.Tracks.Count - 1;
		}

		/// <summary>
		/// Leaves a failing track for the next one.
		/// </summary>
		protected virtual void Skip()
		{
			PlayNextTrack();
		}

		/// <summary>
		/// Runs the command again with the same parameters.
		/// </summary>
		protected virtual void Retry()
		{
			Execute(m_parameters);
		}
		#endregion

		#region Events routed by the StreamingNotifier
		/// <summary>
		/// The remote is idle: playing goes on and nothing is shown.
		/// </summary>
		public virtual void OnDeviceIdle(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The remote restarted and lost its display: the play state is shown again.
		/// </summary>
		public virtual void ProcessColdReset()
		{
			lock (m_mediaPlayer.SyncRoot)
			{
				if (m_mediaPlayer.Status == StreamingStatus.Playing)
				{
					if (m_playingARadio) RadioPlaying(); else TrackPlaying();
				}
				else if (m_mediaPlayer.Status == StreamingStatus.Paused)
				{
					if (m_playingARadio) RadioPaused(); else TrackPaused();
				}
			}
		}

		/// <summary>
		/// A non-blocking prompt covered the status bar; its text is shown again.
		/// </summary>
		public virtual void OnNonBlockingPromptAnsweredByTheUser(object sender, PromptBoxAnsweredEventArgs e)
		{
			UpdateStatusBarText();
		}

		public virtual void OnTrackStreaming(object sender, StreamingProgressArgs e)
		{
			MediaRemote.UpdateStreamingProgress(e.Position, e.Duration);
		}

		public virtual void OnRadioStreaming(object sender, StreamingProgressArgs e)
		{
			MediaRemote.UpdateStreamingProgress(e.Position, e.Duration);
		}

		/// <summary>
		/// The track ended: the DJ list goes on with the next track, or stops after the last one.
		/// </summary>
		public virtual void OnTrackFinished(object sender, EventArgs e)
		{
			PlayNextTrack();
		}

		/// <summary>
		/// The track cannot be played: it is skipped when a next track exists, else playing stops.
		/// </summary>
		public virtual void OnTrackPlayingError(object sender, TrackEventArgs e)
		{
			Log.Warning("Cannot play track {0}", e.Track);
			if (SkipDisabled())
			{
				TrackStopped();
				return;
			}
			Skip();
		}

		/// <summary>
		/// The radio cannot be played: the remote shows that nothing plays.
		/// </summary>
		public virtual void OnRadioPlayingError(object sender, RadioEventArgs e)
		{
			Log.Warning("Cannot play radio {0}", e.Radio);
			m_playingARadio = false;
			DisplayStopped();
		}

		/// <summary>
		/// The audio output changed: a paused track has to restart on the new one.
		/// </summary>
		public virtual void OnAudioSinkChanged(object sender, EventArgs e)
		{
			m_restartAfterPause = (m_mediaPlayer.Status == StreamingStatus.Paused);
		}

		/// <summary>
		/// The player closed: nothing plays any more.
		/// </summary>
		public virtual void OnPlayerClosed(object sender, EventArgs e)
		{
			m_playingARadio = false;
			DisplayStopped();
		}
		#endregion
	}
}

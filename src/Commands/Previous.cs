/*
 * Command that steps the player back one track and plays it, unless a radio is current or the
 * player is already at the first position. Its overrides handle the stopped track, decide when
 * skipping back is unavailable, and on retry restore the position before running again.
 */
using System;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Plays the previous track of the DJ list.
	/// </summary>
	sealed class Previous : MediaPlayerCommand
	{
		/// <summary>
		/// Constructor of the <see cref="Previous"/> class.
		/// </summary>
		/// <param name="mediaRemote">The <see cref="AtlantaMediaRemoteDevice"/> object.</param>
		/// <param name="musicRepository">The <see cref="MusicRepository"/> object.</param>
		/// <param name="mediaPlayer">The <see cref="IMediaPlayer"/> object.</param>
		/// <param name="streamingNotifier">The streaming notifer instance.</param>
		public Previous(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository,
			IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
			: base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false)
		{
		}
		
		#region Implementation of IStreamPointCommand

		/// <summary>
		/// <see cref="Calbelia.StreamPoint.Input.IStreamPointCommand.Id" />
		/// </summary>
		public override string Id
		{
			get { return CommandId; }
		}
		#endregion
		#region Override methods

		/// <summary>
		/// <see cref="MediaRemoteCommand.DoExecute"/>
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();

			if (m_mediaPlayer.CurrentRadio != null)
			{
				return;
			}

			// At position 0 or below there is no earlier track, so nothing changes.
			if (m_mediaPlayer.CurrentPosition <= 0)
			{
				return;
			}

			// The stop handling runs while the old track is still current, before the player
			// moves.
			this.TrackStopped();

			lock (m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Stop();
				m_mediaPlayer.Previous();
			}

			// The shared static flag is cleared because a track, not a radio, now plays.
			MediaPlayerCommand.m_playingARadio = false;

			this.PlayDJListFromCurrentPositionWhenDJListNotDisplayed();

			Log.MethodExit();
		}

		/// <summary>
		/// <see cref="MediaPlayerCommand.TrackStopped"/>
		/// </summary>
		protected override void TrackStopped()
		{
			Log.MethodEntry();

			this.UnmarkPreviousTrackInDJList();

			// The display is reset to the stopped state only when the last position is 0;
			// otherwise only the unmarking above happens.
			if (m_mediaPlayer.LastPosition != 0)
			{
				return;
			}

			this.UpdatePlayStatus(StreamingStatus.Undefined);
			this.UpdateStatusBarText(String.Empty);
			this.CloseCurrentNowPlaying();
			this.ChangeAndDisplayStopPlayingDJListMenus();

			Log.MethodExit();
		}

		/// <summary>
		/// <see cref="MediaPlayerCommand.SkipDisabled"/>
		/// </summary>
		protected override bool SkipDisabled()
		{
			// Skipping back is unavailable with a single track or at the first position.
			return m_mediaPlayer.Tracks.Count == 1 || m_mediaPlayer.CurrentPosition == 0;
		}

		/// <summary>
		/// <see cref="MediaPlayerCommand.Skip"/>
		/// </summary>
		protected override void Skip()
		{
			Log.MethodEntry();

			this.PlayPreviousTrack();

			Log.MethodExit();
		}

		/// <summary>
		/// <see cref="MediaPlayerCommand.Retry"/>
		/// </summary>
		protected override void Retry()
		{
			Log.MethodEntry();

			lock (m_mediaPlayer.SyncRoot)
			{
				// Next offsets the Previous that the re-run performs again, so the retry targets
				// the same track as the first attempt.
				m_mediaPlayer.Next();
			}

			this.Execute(m_parameters);

			Log.MethodExit();
		}
		#endregion

		#region Fields
		/// <summary>
		/// Represents the universal unique identifier for this command.
		/// </summary>
		public static readonly string CommandId = typeof(Previous).Name;
		#endregion
	}
}

/*
 * Command that restarts whatever is playing or paused so the new audio output takes effect. A
 * radio is restarted from the last played radio. A track is restarted, moved back a little from
 * where it was, and paused again if it had been paused. Everything runs under the player lock, and
 * a player in any other status is left alone.
 */
using System;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Restarts the current track or radio so that it plays on the current audio output.
	/// </summary>
	sealed class ChangeAudioOutput : MediaPlayerCommand
	{
		/// <summary>
		/// Constructor of the <see cref="ChangeAudioOutput"/> class.
		/// </summary>
		/// <param name="mediaRemote">The <see cref="AtlantaMediaRemoteDevice"/> object.</param>
		/// <param name="musicRepository">The <see cref="MusicRepository"/> object.</param>
		/// <param name="mediaPlayer">The <see cref="IMediaPlayer"/> object.</param>
		/// <param name="streamingNotifier">The streaming notifer instance.</param>
		public ChangeAudioOutput(AtlantaMediaRemoteDevice mediaRemote, 
			MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
			: base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true)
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

			int currentTrackPosition;
			StreamingStatus currentStatus;

			lock (m_mediaPlayer.SyncRoot)
			{
				// Only a playing or paused player is restarted; any other status leaves everything
				// unchanged.
				if (m_mediaPlayer.Status != StreamingStatus.Playing && 
					m_mediaPlayer.Status != StreamingStatus.Paused)
				{
					return;
				}

				if (m_mediaPlayer.CurrentRadio != null)
				{
					MediaPlayerCommand.m_playingARadio = true;
					m_mediaPlayer.Stop();
					m_mediaPlayer.Play(m_mediaPlayer.LastlyPlayedRadio);

					this.RadioPlaying();

					Log.MethodExit();

					return;
				}

				if (m_mediaPlayer.CurrentTrack != null)
				{
					MediaPlayerCommand.m_playingARadio = false;

					currentTrackPosition = -1;
					currentStatus = StreamingStatus.Ready;

					// Position and status are captured before Stop and Play so they can be
					// restored afterwards.
					currentTrackPosition = m_mediaPlayer.CurrentPlayerPosition;
					currentStatus = m_mediaPlayer.Status;

					m_mediaPlayer.Stop();
					m_mediaPlayer.Play();

					this.TrackPlaying();

					// Playback resumes 5 units before the old position, clamped at 0: position 12
					// resumes at 7, and position 3 resumes at 0.
					m_mediaPlayer.CurrentPlayerPosition = Math.Max(0, currentTrackPosition - 5);

					if (currentStatus == StreamingStatus.Paused)
					{
						m_mediaPlayer.Pause();

						// After Pause, the status the player actually reports, and whether a track
						// or a radio is current, decide which notification runs.
						if (m_mediaPlayer.Status == StreamingStatus.Paused &&
							m_mediaPlayer.CurrentTrack != null)
						{
							this.TrackPaused();
						}
						else if (m_mediaPlayer.Status == StreamingStatus.Paused &&
							m_mediaPlayer.CurrentRadio != null)
						{
							this.RadioPaused();
						}
						else if (m_mediaPlayer.Status == StreamingStatus.Playing &&
							m_mediaPlayer.CurrentTrack != null)
						{
							this.TrackPlaying();
						}
						else if (m_mediaPlayer.Status == StreamingStatus.Playing &&
							m_mediaPlayer.CurrentRadio != null)
						{
							this.RadioPlaying();
						}
					}

					Log.MethodExit();

					return;
				}
			}

			Log.MethodExit();
		}
		#endregion

		#region Fields
		/// <summary>
		/// Represents the universal unique identifier for this command.
		/// </summary>
		public static readonly string CommandId = typeof(ChangeAudioOutput).Name;
		#endregion
	}
}

/*
 * Command that stops the player and calls Home and Next, then shuffles its tracks if a next track
 * exists. It refreshes the DJ list from the shuffled tracks and plays from the current position.
 */
using Calbelia.Diagnostics.DesignByContract;

using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Tracing;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	internal sealed class ShuffleDJListAndPlay : MediaPlayerCommand
	{
		public static readonly string CommandId = typeof(ShuffleDJListAndPlay).Name;

		public ShuffleDJListAndPlay(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository,
			IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
			: base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true)
		{
            Require.IsNotNull(mediaPlayer);

            m_mediaPlayer = mediaPlayer;
		}

        public override string Id
		{
			get { return CommandId; }
		}

		protected override void DoExecute()
		{
			Log.MethodEntry();
            
            lock (m_mediaPlayer.SyncRoot)
            {
				if (m_mediaPlayer.CurrentRadio != null)
				{
					UpdatePlayStatus(StreamingStatus.Playing);
				}

                m_mediaPlayer.Stop();
                m_mediaPlayer.Home();
                m_mediaPlayer.Next();

				MusicTrack nextTrack = m_mediaPlayer.NextTrack;
				if (nextTrack == null)
				{
					// If there is no next track after Home and Next, nothing is shuffled: the
					// method returns from inside the lock and playback is never requested.
					return;
				}

                m_mediaPlayer.Shuffle(m_mediaPlayer.ShuffleMaximizeArtistVariety);
                // Stop and Next are called again after shuffling, so the position is taken from
                // the new track order.
                m_mediaPlayer.Stop();
                m_mediaPlayer.Next();

                RefreshDJList(m_mediaPlayer.Tracks);
            }

			PlayDJListFromCurrentPosition();
			Log.MethodExit();
		}
	}

}

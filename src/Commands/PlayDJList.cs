/*
 * Command that stops the media player, calls Home and then Next on it, and then plays the DJ list
 * from the resulting position.
 */
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class PlayDJList : MediaPlayerCommand
    {
        public static readonly string CommandId = typeof(PlayDJList).Name;

        public PlayDJList(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
            : base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true)
        {
        }

        public override string Id
        {
            get { return CommandId; }
        }
        protected override void DoExecute()
        {
            Log.MethodEntry();

            // Stop, Home and Next run under the player's lock so no other holder of SyncRoot can
            // move the position between them; if a radio is current, its status is first set to
            // Playing.
            lock (m_mediaPlayer.SyncRoot)
            {
                if (m_mediaPlayer.CurrentRadio != null)
                {
                    UpdatePlayStatus(StreamingStatus.Playing);
                }

                m_mediaPlayer.Stop();
                m_mediaPlayer.Home();
                m_mediaPlayer.Next();
            }

			// Playback is requested only after the lock has been released.
			PlayDJListFromCurrentPosition();
            Log.MethodExit();
        }
    }

}

/*
 * Asks the media player to seek backward. The call is made while holding the player's SyncRoot, so
 * it does not interleave with other threads that lock the player the same way.
 */
using Calbelia.StreamPoint.Media;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class SeekBackward : MediaPlayerCommand
    {
        public static readonly string CommandId = typeof(SeekBackward).Name;

        public SeekBackward(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
            : base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false, false)
        {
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
                m_mediaPlayer.SeekBackward();
            }

            Log.MethodExit();
        }
    }
}

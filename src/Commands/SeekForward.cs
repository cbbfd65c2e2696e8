/*
 * Seeks the player forward, holding the player's SyncRoot so the seek never runs while another
 * command is editing the list.
 */
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	internal sealed class SeekForward : MediaPlayerCommand
	{
        public static readonly string CommandId = typeof( SeekForward ).Name;

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
            Log.MethodEntry();

            lock ( m_mediaPlayer.SyncRoot )
            {
                m_mediaPlayer.SeekForward();
            }

			Log.MethodExit();
		}
		
		public SeekForward( AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier ) 
            : base( mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false, false )
        {
		}
	}
}

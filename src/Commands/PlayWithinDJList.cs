/*
 * Jumps to the list index given in parameter 1 and plays from there. It calls TrackStopped first,
 * then stops and moves under the player's SyncRoot, and starts playback only after the lock is
 * released.
 */
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	internal sealed class PlayWithinDJList : MediaPlayerCommand
	{
        public static readonly string CommandId = typeof( PlayWithinDJList ).Name;

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
			Log.MethodEntry();

			// At least two parameters are required and the second must be an int index; parameter
			// 0 is not read here.
			Require.IsTrue( m_parameters.Length > 1 );
			Require.IsTrue( m_parameters[1] is int );

			TrackStopped();

			int indexInDJList = (int)m_parameters[1];
            lock ( m_mediaPlayer.SyncRoot )
			{
				m_mediaPlayer.Stop();
				m_mediaPlayer.MoveTo(indexInDJList);        
			}

			PlayDJListFromCurrentPosition();
	
			Log.MethodExit();
		}
		
		public PlayWithinDJList( AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier ) 
			: base( mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true )
		{
		}
    }
}

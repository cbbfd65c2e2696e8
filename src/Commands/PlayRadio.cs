/*
 * Plays the Radio given as parameter 0 by calling TrackStopped and then PlayInternetRadio. In this
 * method it neither locks the player's SyncRoot nor edits the DJ list.
 */
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Command for playing and application without using Digital Jukebox list.
	/// </summary>
    internal sealed class PlayRadio : MediaPlayerCommand
	{
        public static readonly string CommandId = typeof( PlayRadio ).Name;

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
			Log.MethodEntry();

			// Parameter 0 must exist and must be a Radio; the cast below relies on that check.
			Require.IsTrue( m_parameters.Length > 0 );
			Require.IsTrue( m_parameters[0] is Media.Radio );

			TrackStopped();
			
			Media.Radio radio = m_parameters[0] as Media.Radio;

			PlayInternetRadio( radio );

			Log.MethodExit();
		}
		
		public PlayRadio( AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier ) 
			: base( mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false )
		{
		}
    }
}

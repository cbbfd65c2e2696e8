/*
 * Replaces the player's list with the single MusicTrack given as parameter 0, refreshes the DJ
 * list with that track, and starts playback from the current position.
 */
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal class ReplaceDJListAndPlay : MediaPlayerCommand
	{
		public static readonly string CommandId = typeof( ReplaceDJListAndPlay ).Name;

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
			Log.MethodEntry();

			// Parameter 0 must exist and must be a MusicTrack.
			Require.IsTrue( m_parameters.Length > 0 );
			Require.IsTrue( m_parameters[0] is MusicTrack );

			MusicTrack musicTrack = m_parameters[0] as MusicTrack;
			MusicTrackCollection musicTracks = new MusicTrackCollection();
			musicTracks.Add( musicTrack );

            // The list is cleared, refilled, stopped and advanced under the player's SyncRoot, the
            // same lock the seek and play-within-list commands take, so they never see the list
            // half-built.
            lock ( m_mediaPlayer.SyncRoot )
			{
				m_mediaPlayer.Clear();
				m_mediaPlayer.Append( musicTracks );
				m_mediaPlayer.Stop();
				m_mediaPlayer.Next();             
			}

			// Runs after the lock is released and receives the same one-track collection that was
			// appended.
			RefreshDJList( musicTracks );

			this.PlayDJListFromCurrentPosition();

			Log.MethodExit();
		}
		
		public ReplaceDJListAndPlay( AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier ) 
			: base( mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true )
		{
		}
    }
}

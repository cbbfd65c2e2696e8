/*
 * Command that replaces the media player's track list with the tracks in the playlists matched by
 * its first parameter, refreshes the DJ list and then plays from the current position.
 */
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.DataProviders;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class ReplaceDJListWithPlaylistCollectionAndPlay : MediaPlayerCommand
    {
        public static readonly string CommandId = typeof(ReplaceDJListWithPlaylistCollectionAndPlay).Name;

        public ReplaceDJListWithPlaylistCollectionAndPlay(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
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

			// If the first parameter is not a Query, the cast gives null here.
			Query query = m_parameters[0] as Query;

			lock (m_mediaPlayer.SyncRoot)
			{
				MusicTrackCollection trackList = MusicDataProvider.GetMusicTracksInPlaylists(m_repository, query);
                if (trackList.Count == 0)
                {
                    // An empty result leaves the player's current list untouched and requests no
                    // playback.
                    return;
                }

				m_mediaPlayer.Clear();
				m_mediaPlayer.Append(trackList);

                RefreshDJList(trackList);
				
				m_mediaPlayer.Stop();
				m_mediaPlayer.Next();
			}

            PlayDJListFromCurrentPosition();
			Log.MethodExit();
		}
	}
}

/*
 * Command that clears the media player, appends the tracks matching the query in its first
 * parameter, refreshes the DJ list with them and plays from the current position.
 */
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.DataProviders;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class ReplaceDJListWithCollectionAndPlay : MediaPlayerCommand
    {
        public static readonly string CommandId = typeof(ReplaceDJListWithCollectionAndPlay).Name;

        public ReplaceDJListWithCollectionAndPlay(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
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

			Query query = m_parameters[0] as Query;
			
			lock (m_mediaPlayer.SyncRoot)
			{
				// The player is cleared before the query runs and there is no empty check, so an
				// empty result leaves it cleared and playback is still requested.
				m_mediaPlayer.Clear();

				MusicTrackCollection trackList = MusicDataProvider.GetMusicTracks(m_repository, query);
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

/*
 * Replaces the player's queue with the tracks a query matches, shuffled, and starts playback. The
 * query is the first command parameter. The queue is rebuilt while the player's SyncRoot is held,
 * and playback starts only after the lock is released.
 */
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.SortAndFilter;
using Calbelia.StreamPoint.Media.ValueTypes;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Media.DataProviders;
using Calbelia.StreamPoint.DeviceEngine;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class ReplaceDJListWithCollectionShuffleAndPlay : MediaPlayerCommand
    {
        public ReplaceDJListWithCollectionShuffleAndPlay(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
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

            Query query = (m_parameters[0] as Query);

            lock (m_mediaPlayer.SyncRoot)
            {
                // NB: Keep these lock asymetric, because they are requested by the UserInteractionThread and the MediaPlayerThread
                MusicTrackCollection musicTrackCollection;
                // Clearing first makes the shuffled tracks replace the queue instead of extending
                // it. The displayed list is then refreshed from the player's own Tracks, so it
                // shows the shuffled order.
                m_mediaPlayer.Clear();
                musicTrackCollection = MusicDataProvider.GetMusicTracks(m_repository, query);
                m_mediaPlayer.AppendAndShuffle(musicTrackCollection, m_mediaPlayer.ShuffleMaximizeArtistVariety);
                this.RefreshDJList(m_mediaPlayer.Tracks);
                // Stop followed by Next leaves the player positioned for
                // PlayDJListFromCurrentPosition below.
                m_mediaPlayer.Stop();
                m_mediaPlayer.Next();
            }

            PlayDJListFromCurrentPosition();

            Log.MethodExit();
        }

        public static readonly string CommandId = typeof(ReplaceDJListWithCollectionShuffleAndPlay).Name;
    }
}

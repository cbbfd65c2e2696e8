/*
 * Command that replaces the player's track list with a shuffle of the tracks MusicDataProvider
 * finds in playlists for the query in its first parameter. It then refreshes the remote's list and
 * starts playback.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
  using Calbelia.Diagnostics.DesignByContract;
  using Calbelia.StreamPoint.Media;
  using Calbelia.StreamPoint.Media.DataProviders;

  sealed internal class ReplaceDJListWithPlaylistCollectionShuffleAndPlay : MediaPlayerCommand
  {
    public static readonly string CommandId = typeof(ReplaceDJListWithPlaylistCollectionShuffleAndPlay).Name;

    public ReplaceDJListWithPlaylistCollectionShuffleAndPlay(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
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

      Query query = m_parameters[0] as Query;
      MusicTrackCollection trackCollection;
      // Holding the player's lock keeps the lookup, clear, shuffle and repositioning from
      // interleaving with other users of the player.
      lock (m_mediaPlayer.SyncRoot)
      {
        trackCollection = MusicDataProvider.GetMusicTracksInPlaylists(m_repository, query);
        // An empty result returns before Clear, leaving the current list and playback untouched.
        if (trackCollection.Count == 0)
        {
          return;
        }
        m_mediaPlayer.Clear();
        m_mediaPlayer.AppendAndShuffle(trackCollection, m_mediaPlayer.ShuffleMaximizeArtistVariety);
        RefreshDJList(m_mediaPlayer.Tracks);
        // Stop then Next moves the player to its next position; playback is started only after the
        // lock is released.
        m_mediaPlayer.Stop();
        m_mediaPlayer.Next();
      }
      this.PlayDJListFromCurrentPosition();
      Log.MethodExit();
    }
  }
}

/*
 * Command that empties the media player's track list under the player's lock and then refreshes
 * the remote's list with no tracks.
 */
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
  sealed internal class ClearDJList : MediaPlayerCommand
  {
    public static readonly string CommandId = typeof(ClearDJList).Name;

    public ClearDJList(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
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

      lock (m_mediaPlayer.SyncRoot)
      {
        m_mediaPlayer.Clear();
      }

      // The refresh runs after the lock is released and passes null instead of the player's track
      // collection.
      RefreshDJList(null);

      Log.MethodExit();
    }
  }
}

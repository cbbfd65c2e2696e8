/*
 * Command that shows the now-playing screen on the remote by calling DisplayNowPlaying, logging
 * method entry and exit around it.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
  /// <summary>
  /// Passes true as the base constructor's last argument, as ClearDJList does;
  /// ChangeOpenTrackAction passes false.
  /// </summary>
  sealed internal class EnterNowPlaying : MediaPlayerCommand
  {
    public static readonly string CommandId = typeof(EnterNowPlaying).Name;

    public EnterNowPlaying(AtlantaMediaRemoteDevice mediaRemote, Calbelia.StreamPoint.Media.MusicRepository musicRepository, Calbelia.StreamPoint.Media.IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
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

      DisplayNowPlaying();

      Log.MethodExit();
    }
  }
}

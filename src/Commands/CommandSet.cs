/*
 * Creates one instance of every remote command and registers it on the command manager under its
 * id, the class name, which is also the name the device dictionaries give the command code.
 */
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// The set of remote commands.
	/// </summary>
	internal static class CommandSet
	{
		/// <summary>
		/// Registers every command on the manager.
		/// </summary>
		public static void AddAll(IMediaRemoteCommandManager manager, AtlantaMediaRemoteDevice mediaRemote,
			MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
		{
			// Each object below is the one registered instance of its command: a later Execute
			// with parameters queues a MemberwiseClone of it, a shallow copy, so the device,
			// repository, player and notifier references and the flags set by these constructors
			// are shared by every queued copy. The second group of commands receives only the
			// device.
			IMediaRemoteCommand[] commands = new IMediaRemoteCommand[]
			{
				new AppendCollectionToDJList(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new AppendPlaylistCollectionToDJList(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new AppendToDJList(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ChangeAudioOutput(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ChangeShuffleMode(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ClearDJList(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new EnterNowPlaying(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new Next(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new OpenTrack(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new PlayDJList(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new PlayDJListFromCurrentPosition(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new PlayPause(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new PlayPauseWithinDJList(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new PlayRadio(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new PlayWithinDJList(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new Previous(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ReplaceDJListAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ReplaceDJListWithAllTracksAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ReplaceDJListWithAllTracksShuffleAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ReplaceDJListWithCollectionAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ReplaceDJListWithCollectionShuffleAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ReplaceDJListWithPlaylistCollectionAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ReplaceDJListWithPlaylistCollectionShuffleAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new SeekBackward(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new SeekForward(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ShuffleDJListAndPlay(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new Stop(mediaRemote, musicRepository, mediaPlayer, streamingNotifier),
				new ChangeArtistView(mediaRemote),
				new ChangeContrast(mediaRemote),
				new ChangeKeypadBacklight(mediaRemote),
				new ChangeLcdDisplayLight(mediaRemote),
				new ChangeOpenTrackAction(mediaRemote),
				new EnableOrDisableAudioOutput(mediaRemote),
				new GlobalVolumeDown(mediaRemote),
				new GlobalVolumeUp(mediaRemote),
				new GoBack(mediaRemote),
				new ItemMute(mediaRemote),
				new ItemVolumeDown(mediaRemote),
				new ItemVolumeUp(mediaRemote),
				new JumpToHomeMenu(mediaRemote),
				new KeystrokeNext(mediaRemote),
				new KeystrokePlayPause(mediaRemote),
				new KeystrokePrevious(mediaRemote),
				new Mute(mediaRemote),
				new OpenFastItem(mediaRemote),
				new OpenGrandFather(mediaRemote),
				new OpenShortcut(mediaRemote)
			};

			// Registration follows the array's order, and each command is given to the manager
			// once.
			foreach (IMediaRemoteCommand command in commands)
			{
				// The key comes from each command's own Id override, since Id is abstract in
				// CommandBase. Whatever the manager does with an Id added twice happens here, so
				// two entries above must not share an Id.
				manager.Add(command.Id, command);
			}
		}
	}
}

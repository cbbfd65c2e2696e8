/*
 * Command that starts DJ-list playback from the player's current position. It hands the remote,
 * repository, player and notifier to MediaPlayerCommand with false as the last argument. DoExecute
 * does no work of its own: between the entry and exit log calls it calls
 * PlayDJListFromCurrentPositionWhenDJListNotDisplayed.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.DataProviders;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Play the DJ list songs from the current position in the DJ list.
	/// </summary>
	internal sealed class PlayDJListFromCurrentPosition : MediaPlayerCommand
	{
		/// <summary>
		/// The identifier is taken from the class name, so renaming the class changes the value
		/// that Id returns.
		/// </summary>
		public static readonly string CommandId = typeof(PlayDJListFromCurrentPosition).Name;

		#region Constructors
		/// <summary>
		/// Initialize a new instance of the <see cref="PlayDJListFromCurrentPosition"/> command.
		/// </summary>
		/// <param name="mediaRemote">The radio remote.</param>
		/// <param name="musicRepository">The media repository where the media is stored.</param>
		/// <param name="mediaPlayer">The mediaPlayer where the media should begin playback.</param>
		/// <param name="streamingNotifier"> Handles the streaming notification</param>
		public PlayDJListFromCurrentPosition(
			AtlantaMediaRemoteDevice mediaRemote,
			MusicRepository musicRepository,
			IMediaPlayer mediaPlayer,
			StreamingNotifier streamingNotifier)
			: base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false)
		{

		}
		#endregion

		public override string Id
		{
			get { return CommandId; }
		}

		/// <summary>
		/// Play the from the current mediaPlayer position up to the of the playback.
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();

			this.PlayDJListFromCurrentPositionWhenDJListNotDisplayed();

			Log.MethodExit();
		}
	}
}

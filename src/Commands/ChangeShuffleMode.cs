/*
 * Sets the player's shuffle strategy from a string parameter and reports the result to the device.
 * At least one parameter is required. Only the exact string "ArtistVariety" turns
 * ShuffleMaximizeArtistVariety on. Any other value turns it off, including a parameter that is not
 * a string, which the as-cast makes null. The device is told the value read back from the player.
 */
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Radio;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.IO;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region ChangeShuffleMode Command
	/// <summary>
	/// Represent a ChangeShuffleMode Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.ChangeShuffleMode">
	///		&lt;Dependencies>
	///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///			&lt;Dependency id="MusicRepository" propertyName="MusicRepository:Calbelia.StreamPoint.Media.MusicRepository"/>
	///			&lt;Dependency id="MediaPlayer" propertyName="MediaPlayer:Calbelia.StreamPoint.Media.IMediaPlayer"/>
	///			&lt;Dependency id="StreamingNotifier" propertyName="StreamingNotifier:Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.StreamingNotifier"/>
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class ChangeShuffleMode : MediaPlayerCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		/// <param name="musicRepository">Reference to the music repository</param>
		/// <param name="mediaPlayer">Reference to the media player</param>
		/// <param name="streamingNotifier"> Reference to the streaming notifier</param>
        public ChangeShuffleMode(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier) :
            base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false)
		{
			
		}
		#endregion
		
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(ChangeShuffleMode).Name;

		/// <summary>
		/// Id of the command
		/// </summary>
		public override string Id{
			get{
				return CommandId;
			}
		}
		#endregion		

		/// <summary>
		/// Do execute command
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();
			// Fails on an empty parameter array before any parameter is read.
			DesignByContract.Require.IsTrue(m_parameters.Length > 0);

			// The == comparison below is ordinal and case-sensitive. "artistvariety" and null both
			// give false, so the flag is turned off for them.
			string shuffleMode = m_parameters[0] as string;
			
			// Adjust media player
			m_mediaPlayer.ShuffleMaximizeArtistVariety = shuffleMode == "ArtistVariety";

			// Send notification
			this.MediaRemote.ChangeShuffleMode(m_mediaPlayer.ShuffleMaximizeArtistVariety);

			// Read back from the player, so the device is told the value the player now holds.
			Log.MethodExit();
		}
	}
	#endregion
}

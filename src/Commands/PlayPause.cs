/*
 * Handles the play/pause button. It calls Pause on the shared media player while holding the
 * player's SyncRoot, then reads the status and the current track or radio that the player reports.
 * From these it picks one of the base-class hooks: TrackPlaying, RadioPlaying, TrackPaused or
 * RadioPaused. The branches test the state after Pause returns, so a Playing status there leads to
 * the playing hooks. The base constructor gets the device, repository, player and notifier, plus
 * two false flags.
 */
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Radio;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Transactions;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region PlayPause Command
	/// <summary>
	/// Represent a PlayPause Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.PlayPause">
    ///		&lt;Dependencies>
    ///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///			&lt;Dependency id="MusicRepository" propertyName="MusicRepository:Calbelia.StreamPoint.Media.MusicRepository"/>
	///			&lt;Dependency id="MediaPlayer" propertyName="MediaPlayer:Calbelia.StreamPoint.Media.IMediaPlayer"/>
	///			&lt;Dependency id="StreamingNotifier" propertyName="StreamingNotifier:Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.StreamingNotifier"/>
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class PlayPause : MediaPlayerCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		/// <param name="musicRepository">Reference to the music repository</param>
		/// <param name="mediaPlayer">Reference to the media player</param>
		/// <param name="streamingNotifier"> Reference to the streaming notifier</param>
		public PlayPause(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier) :
			base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, false, false)
		{
		}
		#endregion
				
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(PlayPause).Name;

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
			// The lock covers both the Pause call and every status read below. Other code that
			// locks the same SyncRoot therefore cannot change the player between the call and the
			// branch that is chosen.
			lock(m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Pause();
				// The track case is tested before the radio case. If both a track and a radio were
				// current while Playing, only TrackPlaying would run.
				if (m_mediaPlayer.Status == StreamingStatus.Playing && m_mediaPlayer.CurrentTrack != null)
				{
					TrackPlaying();
				}
				else if (m_mediaPlayer.Status == StreamingStatus.Playing && m_mediaPlayer.CurrentRadio != null)
				{
					RadioPlaying();
				}
				else if (m_mediaPlayer.Status == StreamingStatus.Ready && m_mediaPlayer.CurrentTrack != null)
				{					
					// The track-paused case is taken first for Ready, so the branch below sees
					// Ready only when no track is current.
					TrackPaused();
				}
				else if (m_mediaPlayer.Status == StreamingStatus.NotConnected || m_mediaPlayer.Status == StreamingStatus.Ready)
				{
					// Reached for NotConnected, or for Ready with no current track. Nothing is
					// done unless a radio is current.
					if (m_mediaPlayer.CurrentRadio != null)
					{
						RadioPaused();
					}
				}				

				
			}			
			Log.MethodExit();			
		}		
	}
	#endregion
}

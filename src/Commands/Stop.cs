/*
 * Handles the stop button. It stops the shared media player while holding its SyncRoot. If no
 * radio is current afterwards, it calls the base TrackStopped hook so the track side of the
 * display is updated. The base constructor receives the device, repository, player and notifier
 * plus a true flag.
 */
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Radio;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.IO;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region Stop Command
	/// <summary>
	/// Represent a Stop Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.Stop">
	///		&lt;Dependencies>
	///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///			&lt;Dependency id="MusicRepository" propertyName="MusicRepository:Calbelia.StreamPoint.Media.MusicRepository"/>
	///			&lt;Dependency id="MediaPlayer" propertyName="MediaPlayer:Calbelia.StreamPoint.Media.IMediaPlayer"/>
	///			&lt;Dependency id="StreamingNotifier" propertyName="StreamingNotifier:Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.StreamingNotifier"/>
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class Stop : MediaPlayerCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		/// <param name="musicRepository">Reference to the music repository</param>
		/// <param name="mediaPlayer">Reference to the media player</param>
		/// <param name="streamingNotifier"> Reference to the streaming notifier</param>
        public Stop(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier) :
            base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true)
		{
			
		}
		#endregion
				
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(Stop).Name;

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
			// The lock covers only the Stop call. The radio check that follows reads the player
			// outside the lock.
			lock(m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Stop();
			}
			// if we are playing a Radio then nothing more to do
			if (m_mediaPlayer.CurrentRadio != null)
			{
				// For a radio, the method returns early and TrackStopped never runs. The exit is
				// logged here because the normal exit line is skipped.
				Log.MethodExit();
				return;
			}			
			// Reached only when CurrentRadio was null after stopping.
			TrackStopped();
			Log.MethodExit();			
		}
	}
	#endregion
}

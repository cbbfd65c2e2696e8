/*
 * Command that appends the tracks matched by a query to the end of the DJ list without
 * interrupting playback. While the player's SyncRoot is held, it adds the tracks to the player,
 * tells the remote about them and marks the current track again. The status bar text is refreshed
 * only if the player is playing. An empty or null result changes nothing.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Log = Calbelia.Diagnostics.Log.Log;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.DataProviders;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region Type AppendCollectionToDJList
	internal sealed class AppendCollectionToDJList : MediaPlayerCommand
	{
		#region Declarations
		static public readonly string CommandId = typeof( AppendCollectionToDJList ).Name;
		#endregion

		#region Constructors
		public AppendCollectionToDJList( AtlantaMediaRemoteDevice mediaRemote, Calbelia.StreamPoint.Media.MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier )
			: base( mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true )
		{ ; }
		#endregion

		#region Properties
		public override string Id
		{
			get { return CommandId; }
		}
		#endregion

		#region Overridables
		protected override void DoExecute()
		{
			Log.MethodEntry();

			Query parameter = m_parameters[ 0 ] as Query;

			lock ( m_mediaPlayer.SyncRoot )
			{
				MusicTrackCollection musicTracks = MusicDataProvider.GetMusicTracks( m_repository, parameter );

				// Is there any track
				if( musicTracks == null || musicTracks.Count == 0 )
				{
					// Returning here leaves the lock, and MethodExit is not logged.
					return;
				}

				m_mediaPlayer.Append( musicTracks );

				// Informs STSS that tracks have been appended to the DJList.
				this.AppendToDJList( musicTracks );

				// After the append the current track is marked again in the DJ list.
				this.MarkCurrentTrackInDJList();
				
				// The status bar text is refreshed only while the player is playing.
				if( m_mediaPlayer.Status == StreamingStatus.Playing )
				{
					this.UpdateStatusBarText();
				}
			}
			Log.MethodExit();
		}
		#endregion
	}
	#endregion
}

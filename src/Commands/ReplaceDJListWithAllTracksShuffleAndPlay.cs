/*
 * Command that replaces the DJ list with the tracks matched by a query, shuffled, and starts
 * playback from the first of them. The player is emptied, refilled, shuffled and moved to the
 * first track while its SyncRoot is held, so other users of the player never see it half rebuilt.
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
	#region Type ReplaceDJListWithAllTracksShuffleAndPlay
	internal sealed class ReplaceDJListWithAllTracksShuffleAndPlay : MediaPlayerCommand
	{
		#region Declarations
		static public readonly string CommandId = typeof( ReplaceDJListWithAllTracksShuffleAndPlay ).Name;
		#endregion

		#region Constructors
		public ReplaceDJListWithAllTracksShuffleAndPlay( AtlantaMediaRemoteDevice mediaRemote, Calbelia.StreamPoint.Media.MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier )
			: base( mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true )
		{
			// The media player is required here even though the base constructor also receives it.
			Require.IsNotNull( mediaPlayer );
			m_mediaPlayer = mediaPlayer;
		}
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
				m_mediaPlayer.Clear();

				MusicTrackCollection musicTracks = MusicDataProvider.GetMusicTracks( m_repository, parameter );

				// The shuffle uses the player's own ShuffleMaximizeArtistVariety setting.
				m_mediaPlayer.AppendAndShuffle( musicTracks, m_mediaPlayer.ShuffleMaximizeArtistVariety );

				// Informs STSS that the context of playback has changed.
				this.RefreshDJList( m_mediaPlayer.Tracks );

				// Plays the first track of the list
				m_mediaPlayer.Stop();
				// Stop comes before Next, so the player moves from a stopped state onto the first
				// track of the new list.
				m_mediaPlayer.Next();
			}

			// Plays the current track of the Media Player
			this.PlayDJListFromCurrentPosition();

			Log.MethodExit();
		}
		#endregion
	}
	#endregion
}

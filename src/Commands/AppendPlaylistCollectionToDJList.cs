/*
 * Command that queues the tracks of the playlists matched by its first parameter onto both the
 * media player and the DJ list display. While holding the player's SyncRoot lock, it fetches the
 * tracks, appends them to the player, copies them into the DJ list and marks the current track
 * again. It refreshes the status bar only while the player is playing. Unlike the
 * play-from-position command, it passes true as the last base constructor argument.
 */
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.DataProviders;
using Calbelia.StreamPoint.Media.Datastore;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Add the specified playlist(s) to the DJList display.
	/// </summary>
	internal sealed class AppendPlaylistCollectionToDJList : MediaPlayerCommand
	{
		public static readonly string CommandId = typeof(AppendPlaylistCollectionToDJList).Name;

		#region Constructors
		/// <summary>
		/// Initialize a new instance of <see cref="AppendPlaylistCollectionToDJList"/> command.
		/// </summary>
		/// <param name="mediaRemote">The radio remote.</param>
		/// <param name="musicRepository">The media repository where the media is stored.</param>
		/// <param name="mediaPlayer">The media player used to play media.</param>
		/// <param name="streamingNotifier">Handles the streaming notification.</param>
		public AppendPlaylistCollectionToDJList(
			AtlantaMediaRemoteDevice mediaRemote,
			MusicRepository musicRepository,
			IMediaPlayer mediaPlayer,
			StreamingNotifier streamingNotifier)
			: base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true)
		{

		}
		#endregion		

		public override string Id
		{
			get { return CommandId; }
		}

		/// <summary>
		/// Adds the provided playlist collection to the DJlist display.
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();			

			// The first parameter is expected to be a Query; a parameter of any other type becomes
			// null through the as-cast.
			Query query = m_parameters[0] as Query;
			// Holding SyncRoot keeps the fetch, the player append, the DJ list update and the
			// current-track mark together, as seen by any other code that locks the same object.
			lock (m_mediaPlayer.SyncRoot)
			{
				Media.MusicTrackCollection tracks = MusicDataProvider.GetMusicTracksInPlaylists(m_repository, query);
				// When no tracks match, the method returns while still inside the lock, leaving
				// both the player and the DJ list unchanged.
				if (tracks == null || tracks.Count == 0)
					return;

				m_mediaPlayer.Append(tracks);

				AppendToDJList(tracks);
				// The current track is marked after the new tracks are added, so the mark is
				// applied to the DJ list as it now stands.
				this.MarkCurrentTrackInDJList();

				// only update the status bar text if currently playing.
				if (m_mediaPlayer.Status == StreamingStatus.Playing)
					UpdateStatusBarText();
			}
			Log.MethodExit();
		}
	}
}

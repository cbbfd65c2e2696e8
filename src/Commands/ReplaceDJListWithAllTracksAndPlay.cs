/*
 * Command that empties the player's list, fills it with every track matching the query it was
 * given, refreshes the DJ list display and then starts playback from the player's resulting
 * position.
 */
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.DataProviders;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Replaces the DJ list with all the tracks matching the query and plays it.
	/// </summary>
	sealed class ReplaceDJListWithAllTracksAndPlay : MediaPlayerCommand
	{
		/// <summary>
		/// Constructor of the <see cref="ReplaceDJListWithAllTracksAndPlay"/> class.
		/// </summary>
		/// <param name="mediaRemote">Reference to the device</param>
		/// <param name="musicRepository">The music repository to retrieve the tracks to play</param>
		/// <param name="mediaPlayer">The core subsystem responsible for playing the track or radio.</param>
		/// <param name="streamingNotifier">The notifier taking care of displaying the feedback of the
		/// play and stop streaming commands.</param>
		public ReplaceDJListWithAllTracksAndPlay(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository,
			IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
			: base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true)
		{
		}
		
		#region Implementation of IStreamPointCommand

		/// <summary>
		/// <see cref="Calbelia.StreamPoint.Input.IStreamPointCommand.Id" />
		/// </summary>
		public override string Id
		{
			get { return CommandId; }
		}
		#endregion

		#region Override methods

		/// <summary>
		/// <see cref="MediaRemoteCommand.DoExecute"/>
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();

			// The first parameter is expected to be a Query; for any other type, the as cast
			// yields null.
			Query query = m_parameters[0] as Query;

			// Clearing, loading, refreshing and repositioning all happen under the player lock, so
			// no other command sees a half-replaced list. Playback starts only after the lock is
			// released.
			lock (m_mediaPlayer.SyncRoot)
			{
				m_mediaPlayer.Clear();
				MusicTrackCollection musicTrackCollection = 
					MusicDataProvider.GetMusicTracks(m_repository, query);
				m_mediaPlayer.Append(musicTrackCollection);

				this.RefreshDJList(musicTrackCollection);

				m_mediaPlayer.Stop();
				m_mediaPlayer.Next();
			}

			this.PlayDJListFromCurrentPosition();

			Log.MethodExit();
		}
		#endregion

		#region Fields
		/// <summary>
		/// Represents the universal unique identifier for this command.
		/// </summary>
		public static readonly string CommandId = typeof(ReplaceDJListWithAllTracksAndPlay).Name;
		#endregion
	}
}

// Stand-in for the StreamPoint host's data providers: the sources of media items a remote asks for by name, and the track look-ups the commands use.
using System;
using System.Collections.Generic;
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint
{
	/// <summary>A source of media items that a remote asks the host for by qualified name.</summary>
	public interface IDataProvider
	{
		/// <summary>
		/// The items that belong to parent (all when it is null), kept and ordered as the query asks
		/// (a null query keeps all in the provider's order). An album, artist or playlist item as
		/// parent narrows tracks and albums to it.
		/// </summary>
		IList<MediaItem> GetMediaItems(MediaItem parent, Query query);
	}
}

namespace Calbelia.StreamPoint.Media.DataProviders
{
	/// <summary>The track look-ups of the commands.</summary>
	public static class MusicDataProvider
	{
		/// <summary>The library's tracks the query keeps; a null query takes all.</summary>
		public static MusicTrackCollection GetMusicTracks(MusicRepository repository, Query query)
		{
			return repository.FindTracks(query);
		}

		/// <summary>The tracks of the playlists the query keeps; a null query takes all playlists.</summary>
		public static MusicTrackCollection GetMusicTracksInPlaylists(MusicRepository repository, Query query)
		{
			return repository.FindTracksInPlaylists(query);
		}
	}

	/// <summary>
	/// Lists the library as media items: "Tracks", "Albums" and "Artists" (items with Name and the
	/// Album / Artist properties), "Playlists" (items with Name and Playlist) and "Radios".
	/// </summary>
	public class LibraryDataProvider : IDataProvider
	{
		private static readonly string[] s_names = { "Tracks", "Albums", "Artists", "Playlists", "Radios" };
		private readonly MusicRepository m_repository;
		private readonly string m_name;

		public LibraryDataProvider(string qualifiedName, MusicRepository repository)
		{
			if (repository == null) throw new ArgumentNullException("repository");
			m_name = Array.Find(s_names, delegate(string n) { return string.Equals(n, qualifiedName, StringComparison.OrdinalIgnoreCase); });
			if (m_name == null) throw new ArgumentException("no library data provider " + qualifiedName, "qualifiedName");
			m_repository = repository;
		}

		/// <summary>The names a LibraryDataProvider can be made with.</summary>
		public static string[] Names
		{
			get { return (string[])s_names.Clone(); }
		}

		public IList<MediaItem> GetMediaItems(MediaItem parent, Query query)
		{
			List<MediaItem> items = new List<MediaItem>();
			if (m_name == "Radios")
			{
				items.AddRange(m_repository.Radios);
			}
			else if (m_name == "Playlists")
			{
				foreach (string name in m_repository.PlaylistNames)
				{
					items.Add(Group("playlist:", name, Query.PlaylistProperty, name, null, null));
				}
			}
			else
			{
				string playlist = parent == null ? null : parent[Query.PlaylistProperty];
				MusicTrackCollection tracks = string.IsNullOrEmpty(playlist)
					? m_repository.FindTracks(null)
					: m_repository.FindTracksInPlaylists(new Query(Query.PlaylistProperty, playlist));
				Dictionary<string, bool> seen = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
				foreach (MusicTrack track in tracks)
				{
					if (!BelongsTo(track, parent)) continue;
					string album = track.Album ?? string.Empty;
					string artist = track.Artist ?? string.Empty;
					if (m_name == "Tracks")
					{
						items.Add(track);
					}
					else if (m_name == "Albums" && !seen.ContainsKey(album))
					{
						seen[album] = true;
						items.Add(Group("album:", album, "Album", album, "Artist", artist));
					}
					else if (m_name == "Artists" && !seen.ContainsKey(artist))
					{
						seen[artist] = true;
						items.Add(Group("artist:", artist, "Artist", artist, null, null));
					}
				}
			}
			return Query.Sorted(items.FindAll(delegate(MediaItem i) { return Query.Matches(query, i); }), query);
		}

		private static bool BelongsTo(MusicTrack track, MediaItem parent)
		{
			if (parent == null) return true;
			foreach (string key in new string[] { "Album", "Artist" })
			{
				if (!string.IsNullOrEmpty(parent[key]) && !string.Equals(parent[key], track[key], StringComparison.OrdinalIgnoreCase)) return false;
			}
			return true;
		}

		private static MediaItem Group(string keyPrefix, string name, string property, string value, string property2, string value2)
		{
			MediaItem item = new MediaItem();
			item[MediaItem.KeyProperty] = keyPrefix + name;
			item[MediaItem.NameProperty] = name;
			item[property] = value;
			if (property2 != null) item[property2] = value2;
			return item;
		}
	}

	/// <summary>"Rooms": the audio outputs of the stand-in sound controller, as media items.</summary>
	public class RoomDataProvider : IDataProvider
	{
		private readonly StandInSoundController m_soundController;

		public RoomDataProvider(StandInSoundController soundController)
		{
			if (soundController == null) throw new ArgumentNullException("soundController");
			m_soundController = soundController;
		}

		public IList<MediaItem> GetMediaItems(MediaItem parent, Query query)
		{
			List<MediaItem> items = new List<MediaItem>();
			foreach (Room room in m_soundController.Rooms)
			{
				if (Query.Matches(query, room)) items.Add(room);
			}
			return Query.Sorted(items, query);
		}
	}
}

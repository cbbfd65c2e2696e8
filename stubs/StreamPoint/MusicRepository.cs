// Stand-in for the StreamPoint host's media library: an in-memory music repository of tracks, playlists and radios, the queries it answers, and its loader from a small text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint
{
	/// <summary>
	/// What to take from the library. Sort names the properties the result is ordered by,
	/// separated by commas ("Artist,Album"); empty keeps the library's order. A query made with a
	/// property and a value keeps only the items whose property has that value; the property
	/// "Playlist" selects playlists by name instead.
	/// </summary>
	public class Query
	{
		public const string PlaylistProperty = "Playlist";

		private string m_sort = string.Empty;

		public Query()
		{
		}

		public Query(string property, string value)
		{
			Property = property;
			Value = value;
		}

		public string Sort
		{
			get { return m_sort; }
			set { m_sort = value ?? string.Empty; }
		}

		/// <summary>The property the query filters on, null for none.</summary>
		public string Property { get; private set; }
		public string Value { get; private set; }

		/// <summary>True when the query keeps this item. A null query keeps everything.</summary>
		public static bool Matches(Query query, MediaItem item)
		{
			if (query == null || string.IsNullOrEmpty(query.Property)) return true;
			return string.Equals(item[query.Property], query.Value, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>The items ordered as the query asks; a stable sort keeps the given order between equals.</summary>
		public static List<T> Sorted<T>(IEnumerable<T> items, Query query) where T : MediaItem
		{
			List<T> result = new List<T>(items);
			if (query == null || query.Sort.Length == 0) return result;
			List<string> keys = new List<string>();
			foreach (string part in query.Sort.Split(','))
			{
				if (part.Trim().Length > 0) keys.Add(part.Trim());
			}
			List<KeyValuePair<int, T>> indexed = new List<KeyValuePair<int, T>>();
			for (int i = 0; i < result.Count; i++)
			{
				indexed.Add(new KeyValuePair<int, T>(i, result[i]));
			}
			indexed.Sort(delegate(KeyValuePair<int, T> a, KeyValuePair<int, T> b)
			{
				foreach (string key in keys)
				{
					int compared = string.Compare(a.Value[key], b.Value[key], StringComparison.OrdinalIgnoreCase);
					if (compared != 0) return compared;
				}
				return a.Key.CompareTo(b.Key);
			});
			result.Clear();
			foreach (KeyValuePair<int, T> pair in indexed)
			{
				result.Add(pair.Value);
			}
			return result;
		}

		public override string ToString()
		{
			string text = string.IsNullOrEmpty(Property) ? "Query" : "Query " + Property + "=" + Value;
			return m_sort.Length == 0 ? text : text + " sorted by " + m_sort;
		}
	}
}

namespace Calbelia.StreamPoint.Media
{
	/// <summary>
	/// The music library held in memory: tracks in the order they were added, named playlists of
	/// tracks, and radios. Queries return new collections, so callers may keep them.
	/// </summary>
	public class MusicRepository
	{
		private sealed class Playlist
		{
			public Playlist(string name, List<MusicTrack> tracks)
			{
				Name = name;
				Tracks = tracks;
			}

			public readonly string Name;
			public readonly List<MusicTrack> Tracks;
		}

		private readonly object m_syncRoot = new object();
		private readonly List<MusicTrack> m_tracks = new List<MusicTrack>();
		private readonly List<Playlist> m_playlists = new List<Playlist>();
		private readonly List<Radio> m_radios = new List<Radio>();

		public MusicRepository()
		{
		}

		/// <summary>Library.txt next to the stub assembly (copied to the output folder).</summary>
		public static string DefaultLibraryPath
		{
			get { return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamPoint"), "Library.txt"); }
		}

		/// <summary>
		/// Reads a library file. Each line is "track|key|title|artist|album|m:ss|location",
		/// "playlist|name|trackKey,trackKey,..." or "radio|key|name|url"; empty lines and lines
		/// starting with # are skipped.
		/// </summary>
		public static MusicRepository Load(string path)
		{
			MusicRepository repository = new MusicRepository();
			Dictionary<string, MusicTrack> byKey = new Dictionary<string, MusicTrack>(StringComparer.OrdinalIgnoreCase);
			int lineNumber = 0;
			foreach (string raw in File.ReadAllLines(path))
			{
				lineNumber++;
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] f = line.Split('|');
				if (f[0] == "track" && f.Length == 7)
				{
					TimeSpan duration = TimeSpan.ParseExact(f[5], @"m\:ss", CultureInfo.InvariantCulture);
					MusicTrack track = new MusicTrack(f[1], f[2], f[3], f[4], duration, f[6]);
					byKey[f[1]] = track;
					repository.AddTrack(track);
				}
				else if (f[0] == "playlist" && f.Length == 3)
				{
					List<MusicTrack> tracks = new List<MusicTrack>();
					foreach (string key in f[2].Split(','))
					{
						MusicTrack track;
						if (!byKey.TryGetValue(key.Trim(), out track)) throw new FormatException(path + "(" + lineNumber + "): no track " + key);
						tracks.Add(track);
					}
					repository.AddPlaylist(f[1], tracks);
				}
				else if (f[0] == "radio" && f.Length == 4)
				{
					repository.AddRadio(new Radio(f[1], f[2], f[3]));
				}
				else
				{
					throw new FormatException(path + "(" + lineNumber + "): cannot read \"" + line + "\"");
				}
			}
			return repository;
		}

		/// <summary>Adds a track to the library; a track already there is not added twice.</summary>
		public void AddTrack(MusicTrack track)
		{
			if (track == null) throw new ArgumentNullException("track");
			lock (m_syncRoot)
			{
				if (!m_tracks.Contains(track)) m_tracks.Add(track);
			}
		}

		/// <summary>Adds a playlist; its tracks join the library if they are not in it yet.</summary>
		public void AddPlaylist(string name, IEnumerable<MusicTrack> tracks)
		{
			if (name == null) throw new ArgumentNullException("name");
			if (tracks == null) throw new ArgumentNullException("tracks");
			List<MusicTrack> list = new List<MusicTrack>(tracks);
			lock (m_syncRoot)
			{
				foreach (MusicTrack track in list)
				{
					AddTrack(track);
				}
				m_playlists.Add(new Playlist(name, list));
			}
		}

		public void AddRadio(Radio radio)
		{
			if (radio == null) throw new ArgumentNullException("radio");
			lock (m_syncRoot)
			{
				if (!m_radios.Contains(radio)) m_radios.Add(radio);
			}
		}

		public IList<Radio> Radios
		{
			get
			{
				lock (m_syncRoot)
				{
					return new List<Radio>(m_radios).AsReadOnly();
				}
			}
		}

		public IList<string> PlaylistNames
		{
			get
			{
				lock (m_syncRoot)
				{
					return m_playlists.ConvertAll(delegate(Playlist p) { return p.Name; }).AsReadOnly();
				}
			}
		}

		/// <summary>The library's tracks the query keeps, ordered as it asks. A null query takes all in library order.</summary>
		public MusicTrackCollection FindTracks(Query query)
		{
			lock (m_syncRoot)
			{
				return ToCollection(Query.Sorted(m_tracks.FindAll(delegate(MusicTrack t) { return Query.Matches(query, t); }), query));
			}
		}

		/// <summary>
		/// The tracks of the playlists, one playlist after the other, ordered as the query asks.
		/// A query on "Playlist" takes only the playlist of that name; another property filters the tracks.
		/// </summary>
		public MusicTrackCollection FindTracksInPlaylists(Query query)
		{
			bool byPlaylist = query != null && string.Equals(query.Property, Query.PlaylistProperty, StringComparison.OrdinalIgnoreCase);
			lock (m_syncRoot)
			{
				List<MusicTrack> tracks = new List<MusicTrack>();
				foreach (Playlist playlist in m_playlists)
				{
					if (byPlaylist && !string.Equals(playlist.Name, query.Value, StringComparison.OrdinalIgnoreCase)) continue;
					tracks.AddRange(byPlaylist ? playlist.Tracks : playlist.Tracks.FindAll(delegate(MusicTrack t) { return Query.Matches(query, t); }));
				}
				return ToCollection(Query.Sorted(tracks, query));
			}
		}

		private static MusicTrackCollection ToCollection(IEnumerable<MusicTrack> tracks)
		{
			MusicTrackCollection collection = new MusicTrackCollection();
			foreach (MusicTrack track in tracks)
			{
				collection.Add(track);
			}
			return collection;
		}
	}
}

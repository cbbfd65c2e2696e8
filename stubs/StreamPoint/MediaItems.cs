// Stand-in for the StreamPoint host's media library: the media items (tracks, radios) and the track collection the plug-in passes around.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calbelia.StreamPoint
{
	/// <summary>
	/// An item of the media library: a set of named string properties. An item with a non-empty
	/// "Key" property is one the library can find again.
	/// </summary>
	public class MediaItem
	{
		public const string KeyProperty = "Key";
		public const string NameProperty = "Name";

		private readonly Dictionary<string, string> m_properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public MediaItem()
		{
		}

		/// <summary>The value of a property, null when the item has none of that name.</summary>
		public string this[string name]
		{
			get
			{
				string value;
				return m_properties.TryGetValue(name, out value) ? value : null;
			}
			set
			{
				if (value == null)
				{
					m_properties.Remove(name);
				}
				else
				{
					m_properties[name] = value;
				}
			}
		}

		public bool HasKey
		{
			get { return !string.IsNullOrEmpty(this[KeyProperty]); }
		}

		public override string ToString()
		{
			return this[NameProperty] ?? GetType().Name;
		}
	}
}

namespace Calbelia.StreamPoint.Media
{

	/// <summary>A music track of the library. A track without a location cannot be played.</summary>
	public class MusicTrack : MediaItem
	{
		private readonly TimeSpan m_duration;

		public MusicTrack(string key, string title, string artist, string album, TimeSpan duration, string location)
		{
			this[KeyProperty] = key;
			this[NameProperty] = title;
			this["Title"] = title;
			this["Artist"] = artist;
			this["Album"] = album;
			this["Duration"] = duration.ToString();
			this["Location"] = location;
			m_duration = duration;
		}

		public string Title { get { return this["Title"]; } }
		public string Artist { get { return this["Artist"]; } }
		public string Album { get { return this["Album"]; } }
		public TimeSpan Duration { get { return m_duration; } }
		public string Location { get { return this["Location"]; } }

		public override string ToString()
		{
			return string.IsNullOrEmpty(Artist) ? (Title ?? string.Empty) : Artist + " - " + Title;
		}
	}

	/// <summary>An internet radio. A radio without a URL cannot be played.</summary>
	public class Radio : MediaItem
	{
		public Radio(string key, string name, string url)
		{
			this[KeyProperty] = key;
			this[NameProperty] = name;
			this["Url"] = url;
		}

		public string Url { get { return this["Url"]; } }
	}

	/// <summary>An ordered list of music tracks.</summary>
	public class MusicTrackCollection : IEnumerable<MusicTrack>
	{
		private readonly List<MusicTrack> m_tracks = new List<MusicTrack>();

		public MusicTrackCollection()
		{
		}

		public int Count
		{
			get { return m_tracks.Count; }
		}

		public MusicTrack this[int index]
		{
			get { return m_tracks[index]; }
		}

		public void Add(MusicTrack track)
		{
			if (track == null) throw new ArgumentNullException("track");
			m_tracks.Add(track);
		}

		public IEnumerator<MusicTrack> GetEnumerator()
		{
			return m_tracks.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

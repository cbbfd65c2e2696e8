// Stand-in for the StreamPoint host's media player: keeps the DJ list, position, status and current track or radio, raises the player events and prints each call as "[Player] ...".
using System;
using System.Collections.Generic;

namespace Calbelia.StreamPoint.Media
{
	/// <summary>
	/// The host's media player, played by a stand-in. Nothing is heard: time passes only through
	/// Tick. A track without a location or a radio without a URL fails with its error event.
	/// Seeks move by SeekStep seconds, clamped to the track.
	/// </summary>
	public class StandInMediaPlayer : IMediaPlayer
	{
		public const int SeekStep = 10;

		private readonly object m_syncRoot = new object();
		private readonly List<MusicTrack> m_tracks = new List<MusicTrack>();
		private readonly Random m_random;
		private StreamingStatus m_status = StreamingStatus.NotConnected;
		private int m_position = -1;
		private int m_lastPosition = -1;
		private int m_seconds;
		private Radio m_radio;
		private Radio m_lastRadio;

		/// <summary>Shuffles with a Random of this seed, so runs repeat.</summary>
		public StandInMediaPlayer(int seed)
		{
			m_random = new Random(seed);
		}

		public event StreamingProgressHandler TrackStreaming;
		public event EventHandler TrackFinished;
		public event TrackEventHandler TrackPlayingError;
		public event StreamingProgressHandler RadioStreaming;
		public event RadioEventHandler RadioPlayingError;
		public event EventHandler AudioSinkChanged;
		public event EventHandler Closed;

		public object SyncRoot { get { return m_syncRoot; } }
		public StreamingStatus Status { get { lock (m_syncRoot) { return m_status; } } }
		public int CurrentPosition { get { lock (m_syncRoot) { return m_position; } } }
		public int LastPosition { get { lock (m_syncRoot) { return m_lastPosition; } } }
		public Radio CurrentRadio { get { lock (m_syncRoot) { return m_radio; } } }
		public Radio LastlyPlayedRadio { get { lock (m_syncRoot) { return m_lastRadio; } } }
		public bool ShuffleMaximizeArtistVariety { get; set; }

		public MusicTrackCollection Tracks
		{
			get
			{
				lock (m_syncRoot)
				{
					MusicTrackCollection tracks = new MusicTrackCollection();
					foreach (MusicTrack track in m_tracks) tracks.Add(track);
					return tracks;
				}
			}
		}

		public MusicTrack CurrentTrack
		{
			get { lock (m_syncRoot) { return m_radio == null ? TrackAt(m_position) : null; } }
		}

		public MusicTrack NextTrack
		{
			get { lock (m_syncRoot) { return TrackAt(m_position + 1); } }
		}

		public int CurrentPlayerPosition
		{
			get { lock (m_syncRoot) { return m_seconds; } }
			set
			{
				lock (m_syncRoot)
				{
					m_seconds = ClampSeconds(value);
					Print("CurrentPlayerPosition = " + m_seconds);
				}
			}
		}

		public void Play()
		{
			MusicTrack track;
			bool failed;
			lock (m_syncRoot)
			{
				track = TrackAt(m_position);
				Print("Play " + (track == null ? "(no track)" : m_position + ": " + track));
				if (track == null) return;
				m_radio = null;
				m_lastPosition = m_position;
				m_seconds = 0;
				failed = string.IsNullOrEmpty(track.Location);
				m_status = failed ? StreamingStatus.Ready : StreamingStatus.Playing;
			}
			if (failed)
			{
				Print("cannot play " + track);
				TrackEventHandler error = TrackPlayingError;
				if (error != null) error(this, new TrackEventArgs(track));
				return;
			}
			RaiseProgress(TrackStreaming, TimeSpan.Zero, track.Duration);
		}

		public void Play(Radio radio)
		{
			if (radio == null) throw new ArgumentNullException("radio");
			bool failed;
			lock (m_syncRoot)
			{
				Print("Play radio " + radio);
				m_radio = radio;
				m_lastRadio = radio;
				m_seconds = 0;
				failed = string.IsNullOrEmpty(radio.Url);
				m_status = failed ? StreamingStatus.Ready : StreamingStatus.Playing;
			}
			if (failed)
			{
				Print("cannot play radio " + radio);
				RadioEventHandler error = RadioPlayingError;
				if (error != null) error(this, new RadioEventArgs(radio));
				return;
			}
			RaiseProgress(RadioStreaming, TimeSpan.Zero, TimeSpan.Zero);
		}

		public void Pause()
		{
			lock (m_syncRoot)
			{
				if (m_status == StreamingStatus.Playing) m_status = StreamingStatus.Paused;
				else if (m_status == StreamingStatus.Paused) m_status = StreamingStatus.Playing;
				Print("Pause: " + m_status);
			}
		}

		public void Stop()
		{
			lock (m_syncRoot)
			{
				if (m_status == StreamingStatus.Playing || m_status == StreamingStatus.Paused) m_status = StreamingStatus.Ready;
				m_seconds = 0;
				Print("Stop: " + m_status);
			}
		}

		public void Next()
		{
			lock (m_syncRoot)
			{
				MoveWithin(Math.Min(m_position + 1, m_tracks.Count - 1), "Next");
			}
		}

		public void Previous()
		{
			lock (m_syncRoot)
			{
				MoveWithin(Math.Max(m_position - 1, m_tracks.Count == 0 ? -1 : 0), "Previous");
			}
		}

		public void Home()
		{
			lock (m_syncRoot)
			{
				MoveWithin(-1, "Home");
			}
		}

		public void MoveTo(int position)
		{
			lock (m_syncRoot)
			{
				if (position < -1 || position >= m_tracks.Count) throw new ArgumentOutOfRangeException("position");
				MoveWithin(position, "MoveTo");
			}
		}

		public void SeekForward()
		{
			CurrentPlayerPosition = CurrentPlayerPosition + SeekStep;
		}

		public void SeekBackward()
		{
			CurrentPlayerPosition = CurrentPlayerPosition - SeekStep;
		}

		public void Clear()
		{
			lock (m_syncRoot)
			{
				m_tracks.Clear();
				m_position = -1;
				m_lastPosition = -1;
				m_seconds = 0;
				if (m_radio == null) m_status = StreamingStatus.NotConnected;
				Print("Clear");
			}
		}

		public void Append(MusicTrackCollection tracks)
		{
			lock (m_syncRoot)
			{
				m_tracks.AddRange(tracks);
				Print("Append " + tracks.Count + " tracks, " + m_tracks.Count + " in the list");
			}
		}

		public void AppendAndShuffle(MusicTrackCollection tracks, bool maximizeArtistVariety)
		{
			lock (m_syncRoot)
			{
				m_tracks.AddRange(Shuffled(new List<MusicTrack>(tracks), maximizeArtistVariety));
				Print("AppendAndShuffle " + tracks.Count + " tracks, " + m_tracks.Count + " in the list");
			}
		}

		public void Shuffle(bool maximizeArtistVariety)
		{
			lock (m_syncRoot)
			{
				List<MusicTrack> shuffled = Shuffled(m_tracks, maximizeArtistVariety);
				m_tracks.Clear();
				m_tracks.AddRange(shuffled);
				m_position = -1;
				Print("Shuffle" + (maximizeArtistVariety ? " with artist variety" : string.Empty));
			}
		}

		/// <summary>
		/// Lets time pass for what plays: raises TrackStreaming or RadioStreaming, and TrackFinished
		/// (after the status went back to Ready) when the track reaches its end.
		/// </summary>
		public void Tick(int seconds)
		{
			MusicTrack track;
			bool finished;
			TimeSpan position;
			lock (m_syncRoot)
			{
				if (m_status != StreamingStatus.Playing) return;
				if (m_radio != null)
				{
					m_seconds += seconds;
					track = null;
					finished = false;
				}
				else
				{
					track = TrackAt(m_position);
					m_seconds = ClampSeconds(m_seconds + seconds);
					finished = m_seconds >= (int)track.Duration.TotalSeconds;
					if (finished) m_status = StreamingStatus.Ready;
				}
				position = TimeSpan.FromSeconds(m_seconds);
			}
			if (track == null)
			{
				RaiseProgress(RadioStreaming, position, TimeSpan.Zero);
				return;
			}
			RaiseProgress(TrackStreaming, position, track.Duration);
			if (finished)
			{
				Print("finished " + track);
				EventHandler handler = TrackFinished;
				if (handler != null) handler(this, EventArgs.Empty);
			}
		}

		private MusicTrack TrackAt(int position)
		{
			return position >= 0 && position < m_tracks.Count ? m_tracks[position] : null;
		}

		private void MoveWithin(int position, string call)
		{
			m_radio = null;
			m_position = position;
			m_seconds = 0;
			m_status = TrackAt(position) == null ? StreamingStatus.NotConnected : StreamingStatus.Ready;
			Print(call + ": position " + m_position);
		}

		private int ClampSeconds(int seconds)
		{
			MusicTrack track = m_radio == null ? TrackAt(m_position) : null;
			int end = track == null ? 0 : (int)track.Duration.TotalSeconds;
			return Math.Max(0, Math.Min(end, seconds));
		}

		private List<MusicTrack> Shuffled(List<MusicTrack> tracks, bool maximizeArtistVariety)
		{
			List<MusicTrack> result = new List<MusicTrack>(tracks);
			for (int i = result.Count - 1; i > 0; i--)
			{
				int j = m_random.Next(i + 1);
				MusicTrack swap = result[i];
				result[i] = result[j];
				result[j] = swap;
			}
			if (maximizeArtistVariety)
			{
				// Where a track follows one of the same artist, swap in a later track of another artist.
				for (int i = 1; i < result.Count; i++)
				{
					if (!SameArtist(result[i], result[i - 1])) continue;
					int k = result.FindIndex(i + 1, delegate(MusicTrack t) { return !SameArtist(t, result[i - 1]); });
					if (k < 0) break;
					MusicTrack swap = result[i];
					result[i] = result[k];
					result[k] = swap;
				}
			}
			return result;
		}

		private static bool SameArtist(MusicTrack a, MusicTrack b)
		{
			return string.Equals(a.Artist, b.Artist, StringComparison.OrdinalIgnoreCase);
		}

		private void RaiseProgress(StreamingProgressHandler handler, TimeSpan position, TimeSpan duration)
		{
			if (handler != null) handler(this, new StreamingProgressArgs(position, duration));
		}

		private static void Print(string text)
		{
			Console.Out.WriteLine("[Player] " + text);
		}
	}
}

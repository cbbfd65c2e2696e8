// Stand-in for the StreamPoint host's media player contract: the player interface the plug-in drives, its status and its events.
using System;

namespace Calbelia.StreamPoint.Media
{
	/// <summary>What the player is doing.</summary>
	public enum StreamingStatus
	{
		Undefined,
		/// <summary>Nothing is opened.</summary>
		NotConnected,
		/// <summary>A track or radio is opened and stopped.</summary>
		Ready,
		Playing,
		Paused
	}

	/// <summary>How far the current track or radio has streamed. A radio has no duration (zero).</summary>
	public class StreamingProgressArgs : EventArgs
	{
		public StreamingProgressArgs(TimeSpan position, TimeSpan duration)
		{
			Position = position;
			Duration = duration;
		}

		public TimeSpan Position { get; private set; }
		public TimeSpan Duration { get; private set; }
	}

	/// <summary>The track an event is about.</summary>
	public class TrackEventArgs : EventArgs
	{
		public TrackEventArgs(MusicTrack track)
		{
			Track = track;
		}

		public MusicTrack Track { get; private set; }
	}

	/// <summary>The radio an event is about.</summary>
	public class RadioEventArgs : EventArgs
	{
		public RadioEventArgs(Radio radio)
		{
			Radio = radio;
		}

		public Radio Radio { get; private set; }
	}

	public delegate void StreamingProgressHandler(object sender, StreamingProgressArgs e);
	public delegate void TrackEventHandler(object sender, TrackEventArgs e);
	public delegate void RadioEventHandler(object sender, RadioEventArgs e);

	/// <summary>
	/// The host's media player: a list of tracks (the DJ list) with a current position, or a radio
	/// instead of it. Position -1 is before the first track; Next moves onto it.
	/// </summary>
	public interface IMediaPlayer
	{
		/// <summary>Lock this to make several calls in a row.</summary>
		object SyncRoot { get; }

		StreamingStatus Status { get; }
		MusicTrackCollection Tracks { get; }
		/// <summary>Index of the current track in Tracks, -1 when none.</summary>
		int CurrentPosition { get; }
		/// <summary>Index of the track played last, -1 when none.</summary>
		int LastPosition { get; }
		/// <summary>The track at the current position, null when there is none or a radio is current.</summary>
		MusicTrack CurrentTrack { get; }
		/// <summary>The track after the current one, null when there is none.</summary>
		MusicTrack NextTrack { get; }
		/// <summary>The radio that is current instead of the track list, or null.</summary>
		Radio CurrentRadio { get; }
		Radio LastlyPlayedRadio { get; }
		/// <summary>Seconds played of the current track.</summary>
		int CurrentPlayerPosition { get; set; }
		/// <summary>Shuffles keep tracks of one artist apart when they can.</summary>
		bool ShuffleMaximizeArtistVariety { get; set; }

		/// <summary>Plays the current track from its start.</summary>
		void Play();
		/// <summary>Plays a radio instead of the track list.</summary>
		void Play(Radio radio);
		/// <summary>Pauses what plays, or resumes what is paused.</summary>
		void Pause();
		void Stop();
		void Next();
		void Previous();
		/// <summary>Moves before the first track.</summary>
		void Home();
		void MoveTo(int position);
		void SeekForward();
		void SeekBackward();

		void Clear();
		void Append(MusicTrackCollection tracks);
		/// <summary>Appends the tracks in a shuffled order.</summary>
		void AppendAndShuffle(MusicTrackCollection tracks, bool maximizeArtistVariety);
		/// <summary>Shuffles the whole list and moves before its first track.</summary>
		void Shuffle(bool maximizeArtistVariety);

		event StreamingProgressHandler TrackStreaming;
		event EventHandler TrackFinished;
		event TrackEventHandler TrackPlayingError;
		event StreamingProgressHandler RadioStreaming;
		event RadioEventHandler RadioPlayingError;
		event EventHandler AudioSinkChanged;
		event EventHandler Closed;
	}
}

// Stand-in for the StreamPoint host's audio contract: the sound controller, its audio outputs (rooms), the volume they share and the error of an absent controller.
using System;
using Calbelia.IO.Audio;

namespace Calbelia.StreamPoint.Audio
{
	/// <summary>The host's sound controller: the master volume and the audio outputs that play.</summary>
	public interface ISoundController
	{
		/// <summary>The master volume.</summary>
		IVolume Volume { get; }
		/// <summary>Turns an audio output on or off.</summary>
		void SetOutput(IAudioOutput output, bool enabled);
	}

	/// <summary>Thrown when the sound controller cannot be reached.</summary>
	public class AudioControllerNotAvailableException : Exception
	{
		public AudioControllerNotAvailableException() : base("The audio controller is not available.") { }
		public AudioControllerNotAvailableException(string message) : base(message) { }
	}

	/// <summary>Where sound goes to; it has its own volume.</summary>
	public interface IAudioSink
	{
		IVolume Volume { get; }
	}

	/// <summary>An audio output (a room) that can be turned on and off.</summary>
	public interface IAudioOutput
	{
		bool Enabled { get; }
		IAudioSink AudioSink { get; }
	}

	/// <summary>
	/// A volume of the sound controller, in dB between Minimum and Maximum. Each change raises
	/// VolumeChanged with VolumeChangedArgs and is printed as "[Sound] ...".
	/// </summary>
	public class SoundControllerVolume : IVolume
	{
		/// <summary>The context of changes the sound controller makes itself, not on a caller's request.</summary>
		public static readonly Guid StructuralContext = new Guid("5d0c3a8e-1f27-4b4e-9a61-2b7f0c9d4e15");

		private readonly object m_syncRoot = new object();
		private readonly string m_id;
		private float m_level;
		private bool m_mute;

		public SoundControllerVolume(string id, float minimum, float maximum, float level)
		{
			if (minimum >= maximum) throw new ArgumentException("minimum must be below maximum");
			m_id = id;
			Minimum = minimum;
			Maximum = maximum;
			m_level = Clamp(level);
		}

		public event EventHandler VolumeChanged;

		public float Maximum { get; private set; }
		public float Minimum { get; private set; }

		public float Level
		{
			get { lock (m_syncRoot) { return m_level; } }
		}

		public float LevelScalar
		{
			get { lock (m_syncRoot) { return (m_level - Minimum) / (Maximum - Minimum); } }
		}

		public bool Mute
		{
			get { lock (m_syncRoot) { return m_mute; } }
		}

		public void SetLevel(float leveldB, Guid context)
		{
			Change(Clamp(leveldB), null, context);
		}

		public void SetLevelScalar(float level, Guid context)
		{
			Change(Clamp(Minimum + Math.Max(0f, Math.Min(1f, level)) * (Maximum - Minimum)), null, context);
		}

		public void SetMute(bool mute, Guid context)
		{
			Change(null, mute, context);
		}

		private float Clamp(float level)
		{
			if (float.IsNaN(level)) return Minimum;
			return Math.Max(Minimum, Math.Min(Maximum, level));
		}

		private void Change(float? level, bool? mute, Guid context)
		{
			VolumeChangedArgs args;
			lock (m_syncRoot)
			{
				if (level.HasValue) m_level = level.Value;
				if (mute.HasValue) m_mute = mute.Value;
				args = new VolumeChangedArgs(m_mute, m_level, (m_level - Minimum) / (Maximum - Minimum), context);
			}
			Console.Out.WriteLine("[Sound] {0}: level {1:0.0} dB ({2:0.00}){3}", m_id, args.Level, args.LevelScalar, args.Mute ? ", muted" : string.Empty);
			EventHandler handler = VolumeChanged;
			if (handler != null) handler(this, args);
		}
	}
}

// Stand-in for the maker's Calbelia.IO library: device errors and the audio volume contract.
using System;

namespace Calbelia.IO
{
	/// <summary>Thrown when a device is asked for something while it is not connected.</summary>
	public class DeviceNotAvailableException : Exception
	{
		public DeviceNotAvailableException() : base("The device is not available.") { }
		public DeviceNotAvailableException(string message) : base(message) { }
	}
}

namespace Calbelia.IO.Audio
{
	/// <summary>A volume control. Changes carry a context id telling who made them.</summary>
	public interface IVolume
	{
		/// <summary>Raised with VolumeChangedArgs after each change.</summary>
		event EventHandler VolumeChanged;
		float Maximum { get; }
		float Minimum { get; }
		/// <summary>Level in dB, between Minimum and Maximum.</summary>
		float Level { get; }
		/// <summary>Level from 0 to 1.</summary>
		float LevelScalar { get; }
		bool Mute { get; }
		void SetLevel(float leveldB, Guid context);
		void SetLevelScalar(float level, Guid context);
		void SetMute(bool mute, Guid context);
	}

	/// <summary>The state of a volume after a change, and the context of whoever made it.</summary>
	public class VolumeChangedArgs : EventArgs
	{
		public VolumeChangedArgs(bool mute, float level, float levelScalar, Guid context)
		{
			Mute = mute;
			Level = level;
			LevelScalar = levelScalar;
			Context = context;
		}

		public bool Mute { get; private set; }
		public float Level { get; private set; }
		public float LevelScalar { get; private set; }
		public Guid Context { get; private set; }
	}
}

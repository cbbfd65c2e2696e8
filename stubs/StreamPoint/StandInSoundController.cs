// Stand-in for the StreamPoint host's sound controller: a master volume and a few rooms, each an audio output with its own volume, printing what happens as "[Sound] ...".
using System;
using System.Collections.Generic;
using Calbelia.IO.Audio;

namespace Calbelia.StreamPoint.Audio
{
	/// <summary>
	/// A room: a media item (so a menu can list it) that is an audio output with its own volume.
	/// Its "Enabled" property is true.ToString() or false.ToString().
	/// </summary>
	public class Room : MediaItem, IAudioOutput, IAudioSink
	{
		public const string EnabledProperty = "Enabled";

		private readonly SoundControllerVolume m_volume;

		public Room(string key, string name, bool enabled)
		{
			this[KeyProperty] = key;
			this[NameProperty] = name;
			Enabled = enabled;
			m_volume = new SoundControllerVolume(name, -60f, 0f, -20f);
		}

		public string Name { get { return this[NameProperty]; } }

		public bool Enabled
		{
			get { return this[EnabledProperty] == true.ToString(); }
			internal set { this[EnabledProperty] = value.ToString(); }
		}

		public IAudioSink AudioSink { get { return this; } }
		public IVolume Volume { get { return m_volume; } }
	}

	/// <summary>
	/// The host's sound controller, played by a stand-in: a master volume from -60 to 0 dB and the
	/// rooms given to it, the first one on.
	/// </summary>
	public class StandInSoundController : ISoundController
	{
		private readonly SoundControllerVolume m_volume = new SoundControllerVolume("Master", -60f, 0f, -20f);
		private readonly List<Room> m_rooms = new List<Room>();

		/// <summary>Rooms of these names (none: the PC's own output only).</summary>
		public StandInSoundController(params string[] roomNames)
		{
			for (int i = 0; i < roomNames.Length; i++)
			{
				m_rooms.Add(new Room("room:" + i, roomNames[i], i == 0));
			}
		}

		public IVolume Volume { get { return m_volume; } }

		public IList<Room> Rooms { get { return m_rooms.AsReadOnly(); } }

		public void SetOutput(IAudioOutput output, bool enabled)
		{
			Room room = output as Room;
			if (room == null || !m_rooms.Contains(room)) throw new ArgumentException("not a room of this sound controller", "output");
			Console.Out.WriteLine("[Sound] SetOutput {0}: {1}", room.Name, enabled ? "on" : "off");
			if (room.Enabled == enabled) return;
			room.Enabled = enabled;
		}
	}
}

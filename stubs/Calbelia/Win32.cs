// Stand-in for the maker's Calbelia.Win32 library: there is no Windows here, so sending a key only records and prints it.
using System;
using System.Collections.Generic;

namespace Calbelia.Win32.Constants
{
	/// <summary>Windows virtual key codes (the public VK_ values).</summary>
	public enum VirtualKey : byte
	{
		MediaNextTrack = 0xB0,
		PreviousTrack = 0xB1,
		PlayPause = 0xB3,
	}
}

namespace Calbelia.Win32.Structures
{
	using Calbelia.Win32.Constants;

	/// <summary>One key sent to the system.</summary>
	public struct KeyboardInput
	{
		public KeyboardInput(VirtualKey key) { Key = key; }
		public VirtualKey Key;
	}
}

namespace Calbelia.Win32.WinAPI
{
	using Calbelia.Win32.Structures;

	/// <summary>Takes the place of the system's keyboard input: records each key sent and prints it.</summary>
	public static class User32
	{
		/// <summary>Every key sent so far, oldest first.</summary>
		public static readonly List<KeyboardInput> SentKeys = new List<KeyboardInput>();

		public static void SendInput(KeyboardInput input)
		{
			lock (SentKeys) SentKeys.Add(input);
			Console.WriteLine("SendVirtualKey: {0}", input.Key);
		}
	}
}

namespace Calbelia.Win32.Helpers
{
	using Calbelia.Win32.Constants;
	using Calbelia.Win32.Structures;
	using Calbelia.Win32.WinAPI;

	/// <summary>Keyboard helpers.</summary>
	public static class Keyboard
	{
		/// <summary>Sends a key press (down and up) of the given virtual key.</summary>
		public static void SendVirtualKey(VirtualKey key)
		{
			User32.SendInput(new KeyboardInput(key));
		}
	}
}

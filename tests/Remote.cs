// Test helper: starts the plug-in the way the host does, against the host and remote stand-ins.
using System;
using System.IO;
using Calbelia.Profile;
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Xunit;

// One plug-in runs per process, as in the host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	internal sealed class Remote : IDisposable
	{
		public readonly StandInAtlantaMediaRemote Device = new StandInAtlantaMediaRemote(AtlantaMediaRemoteDevice.PhysicalPageCount, AtlantaMediaRemoteDevice.PageSize);
		public readonly MusicRepository Library;
		public readonly StandInSoundController Sound;
		public readonly StandInMediaPlayer Player = new StandInMediaPlayer(1);
		public readonly AtlantaMediaRemoteDevice Plugin;

		public Remote()
			: this(MusicRepository.Load(MusicRepository.DefaultLibraryPath), "Living room", "Kitchen", "Bedroom")
		{
		}

		public Remote(MusicRepository library, params string[] roomNames)
		{
			Library = library;
			Sound = new StandInSoundController(roomNames);
			ProductId.Current = new ProductId("AtlantaTests", Path.Combine(Path.GetTempPath(), "AtlantaTests-" + Guid.NewGuid().ToString("N")));
			Device.Output = TextWriter.Null;
			Plugin = new AtlantaMediaRemoteDevice(new StandInStreamPoint(Library, Sound), Device, Library, Player, Sound);
			Plugin.Start();
		}

		/// <summary>The virtual address of a built menu.</summary>
		public int Address(string menuId)
		{
			return Plugin.MenuBuildInfoCollection[menuId].Menu.MemoryObject.VirtualAddress;
		}

		/// <summary>The remote sends a routed or direct command code raised on a menu item.</summary>
		public void Send(string commandId, int menuItemAddress)
		{
			INameByteArrayCollection codes = (INameByteArrayCollection)Plugin.Dictionaries["RoutedCommands"];
			if (!codes.Contains(commandId))
			{
				codes = (INameByteArrayCollection)Plugin.Dictionaries["DirectCommands"];
			}
			Device.SendCommandToPc(codes[commandId][0], menuItemAddress);
		}

		/// <summary>The remote reports that the wheel moved its selection to an item (speed negative going down).</summary>
		public void Select(Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuItem item, int wheelSpeed)
		{
			int address = item.MemoryObject.VirtualAddress;
			Device.Receive((int)Calbelia.StreamPoint.IO.IAtlantaMediaRemoteEvents.SendEvent,
				new byte[] { (byte)SendEventToken.SelectionChanged, (byte)(address >> 16), (byte)(address >> 8), (byte)address, (byte)(sbyte)wheelSpeed });
		}

		/// <summary>Waits for the command queue's thread to bring the condition about.</summary>
		public static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
			{
				System.Threading.Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		public void Dispose()
		{
			Plugin.ShutDown();
		}
	}
}

// Test helper: starts the plug-in the way the host does, against the host and remote stand-ins.
using System;
using System.IO;
using Calbelia.Profile;
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	internal sealed class Remote : IDisposable
	{
		public readonly StandInAtlantaMediaRemote Device = new StandInAtlantaMediaRemote(AtlantaMediaRemoteDevice.PhysicalPageCount, AtlantaMediaRemoteDevice.PageSize);
		public readonly MusicRepository Library = MusicRepository.Load(MusicRepository.DefaultLibraryPath);
		public readonly StandInSoundController Sound = new StandInSoundController();
		public readonly StandInMediaPlayer Player = new StandInMediaPlayer(1);
		public readonly AtlantaMediaRemoteDevice Plugin;

		public Remote()
		{
			ProductId.Current = new ProductId("AtlantaTests", Path.Combine(Path.GetTempPath(), "AtlantaTests-" + Guid.NewGuid().ToString("N")));
			Device.Output = TextWriter.Null;
			Plugin = new AtlantaMediaRemoteDevice(new StandInStreamPoint(Library, Sound), Device, Library, Player, Sound);
			Plugin.Start();
		}

		public void Dispose()
		{
			Plugin.ShutDown();
		}
	}
}

using Calbelia.StreamPoint.Media;
using Xunit;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	public class CommandTests
	{
		[Fact]
		public void PlaybackCommandsDriveThePlayer()
		{
			using (Remote remote = new Remote())
			{
				int item = remote.Address("NowPlaying");
				remote.Send("ReplaceDJListWithAllTracksAndPlay", item);
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Playing);
				Assert.Equal(remote.Library.FindTracks(null).Count, remote.Player.Tracks.Count);

				remote.Send("PlayPause", item);
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Paused);
			}
		}

		[Fact]
		public void VolumeCommandsChangeTheVolumeAndTheRemoteFollows()
		{
			using (Remote remote = new Remote())
			{
				float before = remote.Sound.Volume.Level;
				remote.Send("GlobalVolumeUp", remote.Address("NowPlaying"));
				Remote.WaitFor(() => remote.Sound.Volume.Level > before);

				remote.Send("Mute", remote.Address("NowPlaying"));
				Remote.WaitFor(() => remote.Sound.Volume.Mute && remote.Device.Mute);
			}
		}

		[Fact]
		public void SettingIsSentToTheRemoteAndReadBackAtTheNextStart()
		{
			using (Remote remote = new Remote())
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("Settings"));
				remote.Device.SendOpenSelectedFailed(remote.Address("Contrast"));
				remote.Send("ChangeContrast", remote.Address("High"));
				Remote.WaitFor(() => remote.Device.Contrast == (byte)Contrast.High);
				Assert.True(remote.Plugin.MenuBuildInfoCollection["High"].Menu.Checked);
			}
			Assert.Equal(Contrast.High, UserPreferences.Contrast);
		}

		[Fact]
		public void CommandOrOpenOnAnUnknownAddressIsIgnored()
		{
			using (Remote remote = new Remote())
			{
				remote.Send("PlayPause", 0x7FFF00);
				remote.Device.SendOpenSelectedFailed(0x7FFF00);
				System.Threading.Thread.Sleep(200);
				Assert.NotEqual(StreamingStatus.Playing, remote.Player.Status);
			}
		}
	}
}

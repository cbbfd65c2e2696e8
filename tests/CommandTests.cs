/*
 * Tests that drive the plug-in the way the remote does. Each test opens a Remote and sends command
 * codes on menu-item addresses; Send looks each code up in the routed-command dictionary first and
 * then in the direct one. Commands run on the command queue's thread, so the tests poll with
 * WaitFor, up to 100 tries of 50 ms, until the player, the sound controller or the device shows
 * the change. Menus that are built only on demand are first opened by reporting a failed
 * open-selected for their address. Where a command must have no effect, there is no signal to wait
 * for, so the test sleeps a fixed 200 ms and then checks.
 */
using System.Linq;
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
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
				// Commands that act on the player rather than on an item are sent on the Now
				// Playing menu's address.
				int item = remote.Address("NowPlaying");
				remote.Send("ReplaceDJListWithAllTracksAndPlay", item);
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Playing);
				// Passing null to FindTracks is expected to return the whole library, and all of
				// it must now be in the player's list.
				Assert.Equal(remote.Library.FindTracks(null).Count, remote.Player.Tracks.Count);

				// The same PlayPause code sent while playing must pause.
				remote.Send("PlayPause", item);
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Paused);
			}
		}

		[Fact]
		public void PlayerProgressReachesTheRemoteAndAFinishedTrackGoesOn()
		{
			using (Remote remote = new Remote())
			{
				remote.Send("ReplaceDJListWithAllTracksAndPlay", remote.Address("NowPlaying"));
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Playing);
				// The progress event must carry this tick value in its second data byte.
				remote.Player.Tick(10);
				Remote.WaitFor(() => remote.Device.SentEvents.Any(sent => sent.Token == AtlantaMediaRemoteDevice.StreamingProgressEventToken && sent.Data[1] == 10));

				// A tick this large must finish the first track, and the player must move on to
				// the second one and still be playing.
				remote.Player.Tick(3600);
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Playing && remote.Player.CurrentTrack == remote.Player.Tracks[1]);
			}
		}

		[Fact]
		public void VolumeCommandsChangeTheVolumeAndTheRemoteFollows()
		{
			using (Remote remote = new Remote())
			{
				// The level is read first, so the test asserts the direction of the change
				// whatever the starting volume.
				float before = remote.Sound.Volume.Level;
				remote.Send("GlobalVolumeUp", remote.Address("NowPlaying"));
				Remote.WaitFor(() => remote.Sound.Volume.Level > before);

				remote.Send("Mute", remote.Address("NowPlaying"));
				// Mute must reach both the sound controller and the device's own mute state.
				Remote.WaitFor(() => remote.Sound.Volume.Mute && remote.Device.Mute);
			}
		}

		[Fact]
		public void SettingIsSentToTheRemoteAndReadBackAtTheNextStart()
		{
			using (Remote remote = new Remote())
			{
				// Settings and then Contrast are opened in this order so that the High item
				// exists. Address only finds menus that are already built.
				remote.Device.SendOpenSelectedFailed(remote.Address("Settings"));
				remote.Device.SendOpenSelectedFailed(remote.Address("Contrast"));
				remote.Send("ChangeContrast", remote.Address("High"));
				// Both the contrast byte on the device and the check mark on the High item must
				// follow the command.
				Remote.WaitFor(() => remote.Device.Contrast == (byte)Contrast.High && remote.Plugin.MenuBuildInfoCollection["High"].Menu.Checked);
			}
			// This runs after the using block has shut the plug-in down, so the preference must
			// hold outside a running plug-in.
			Assert.Equal(Contrast.High, UserPreferences.Contrast);
		}

		[Fact]
		public void ShuffleModeMovesTheCheckMarkOnTheRemote()
		{
			using (Remote remote = new Remote())
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("Settings"));
				remote.Device.SendOpenSelectedFailed(remote.Address("ShuffleMode"));
				remote.Send("ChangeShuffleMode", remote.Address("ArtistVariety"));
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection["ArtistVariety"].Menu.Checked &&
					!remote.Plugin.MenuBuildInfoCollection["Random"].Menu.Checked);
				// The player's shuffle flag must change as well as the check marks.
				Assert.True(remote.Player.ShuffleMaximizeArtistVariety);
			}
		}

		[Fact]
		public void UnknownAddressOrCommandCodeIsIgnored()
		{
			using (Remote remote = new Remote())
			{
				// The test treats this address and the code 0xEE below as unknown.
				remote.Send("PlayPause", 0x7FFF00);
				remote.Device.SendCommandToPc(0xEE, remote.Address("NowPlaying"));
				remote.Device.SendOpenSelectedFailed(0x7FFF00);
				// Ignored input gives nothing to wait for, so a fixed pause comes before checking
				// that nothing started playing.
				System.Threading.Thread.Sleep(200);
				Assert.NotEqual(StreamingStatus.Playing, remote.Player.Status);
			}
		}
	
		[Fact]
		public void DJListCommandsOnLibraryItems()
		{
			using (Remote remote = new Remote())
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("MyMusic"));
				remote.Device.SendOpenSelectedFailed(remote.Address("Tracks"));
				IMenuBase tracks = remote.Plugin.MenuBuildInfoCollection["Tracks"].Menu;

				// The command is sent on the first track item's own address, not on a menu's
				// address.
				remote.Send("AppendToDJList", tracks.Items[0].MemoryObject.VirtualAddress);
				Remote.WaitFor(() => remote.Player.Tracks.Count == 1);
				// The DJ list menu must also grow past a single item, so the appended track shows
				// on the remote.
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection["DJList"].Menu.Items.Count > 1);

				remote.Send("ClearDJList", remote.Address("NowPlaying"));
				Remote.WaitFor(() => remote.Player.Tracks.Count == 0);
			}
		}

		[Fact]
		public void RadioPlaysAndNextDuringRadioDoesNothing()
		{
			using (Remote remote = new Remote())
			{
				IMenuBase radios = remote.Plugin.MenuBuildInfoCollection["AllRadio"].Menu;
				// This builds the radio menu, so Items[0] exists for the next command.
				remote.Device.SendOpenSelectedFailed(radios.MemoryObject.VirtualAddress);

				remote.Send("PlayRadio", radios.Items[0].MemoryObject.VirtualAddress);
				Remote.WaitFor(() => remote.Player.CurrentRadio != null && remote.Player.Status == StreamingStatus.Playing);

				// Next is sent while a radio plays, and the same radio object must still be
				// current afterwards.
				remote.Send("Next", remote.Address("NowPlaying"));
				System.Threading.Thread.Sleep(200);
				Assert.Same(radios.Items[0].MediaItem, remote.Player.CurrentRadio);
			}
		}
	
		[Fact]
		public void RoomCommandsActOnTheirOutput()
		{
			using (Remote remote = new Remote())
			{
				IMenuBase rooms = remote.Plugin.MenuBuildInfoCollection["Rooms"].Menu;
				remote.Device.SendOpenSelectedFailed(rooms.MemoryObject.VirtualAddress);
				// The room at index 1 must start unchecked, so the commands below visibly act on
				// an idle output.
				Room room = (Room)rooms.Items[1].MediaItem;
				Assert.False(rooms.Items[1].Checked);

				remote.Send("ItemMute", rooms.Items[1].MemoryObject.VirtualAddress);
				Remote.WaitFor(() => room.Volume.Mute);

				// Sent once on a disabled room, the command must enable it.
				remote.Send("EnableOrDisableAudioOutput", rooms.Items[1].MemoryObject.VirtualAddress);
				Remote.WaitFor(() => room.Enabled);
			}
		}
	
		[Fact]
		public void BrowsingCommandsOpenMenusOnTheRemote()
		{
			using (Remote remote = new Remote())
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("Settings"));
				// GoBack is sent on the Contrast item, and the remote must be told to open Home.
				// The event data is Home's address as three bytes, high byte first; for example
				// 0x012345 gives 01 23 45.
				remote.Send("GoBack", remote.Address("Contrast"));
				int home = remote.Address("Home");
				Remote.WaitFor(() => remote.Device.SentEvents.Last().Token == AtlantaMediaRemoteDevice.OpenMenuEventToken &&
					remote.Device.SentEvents.Last().Data.SequenceEqual(new byte[] { (byte)(home >> 16), (byte)(home >> 8), (byte)home }));
				remote.Send("KeystrokePlayPause", remote.Address("NowPlaying"));
				// The keystroke command must produce a key sent through the Win32 layer, which
				// records it in SentKeys.
				Remote.WaitFor(() => Calbelia.Win32.WinAPI.User32.SentKeys.Count > 0);
			}
		}

		[Fact]
		public void EmptyLibraryAndNoRoomsGiveNotificationsAndAppendNothing()
		{
			// An empty library, and no room names passed to the params array, so the sound
			// controller has no rooms.
			using (Remote remote = new Remote(new MusicRepository()))
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("AllRadio"));
				// With no stations, opening the radio menu must show a notification under the
				// NonBlocking id.
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection.Contains("NonBlocking"));
				IMenuBase stations = remote.Plugin.MenuBuildInfoCollection["NonBlocking"].Menu;
				Assert.Equal("No stations", stations.Attributes[1].Value);
				remote.Send("Ok", stations.Items[0].MemoryObject.VirtualAddress);
				// Answering Ok on the notification's first item must release its memory object.
				Remote.WaitFor(() => !stations.MemoryObject.IsReserved);

				remote.Device.SendOpenSelectedFailed(remote.Address("Rooms"));
				// The NonBlocking id is reused, so the test waits for a menu object other than the
				// first notification's.
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection["NonBlocking"].Menu != stations);
				Assert.Equal("No rooms", remote.Plugin.MenuBuildInfoCollection["NonBlocking"].Menu.Attributes[1].Value);

				remote.Device.SendOpenSelectedFailed(remote.Address("MyMusic"));
				remote.Send("AppendCollectionToDJList", remote.Address("Tracks"));
				System.Threading.Thread.Sleep(200);
				Assert.Empty(remote.Player.Tracks);
				// The DJ list menu may hold items that are not tracks, so only MusicTrack items
				// are counted.
				Assert.Equal(0, remote.Plugin.MenuBuildInfoCollection["DJList"].Menu.Items.OfType<IMenuItem>().Count(i => i.MediaItem is MusicTrack));
			}
		}

		[Fact]
		public void ChangeAudioOutputRestartsOnlyAPlayingPlayer()
		{
			using (Remote remote = new Remote())
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("Rooms"));
				int room = remote.Plugin.MenuBuildInfoCollection["Rooms"].Menu.Items[1].MemoryObject.VirtualAddress;
				remote.Send("ReplaceDJListWithAllTracksAndPlay", remote.Address("NowPlaying"));
				remote.Send("Stop", remote.Address("NowPlaying"));
				// The player is stopped on purpose, to check that changing the output does not
				// start it.
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Ready);

				remote.Send("ChangeAudioOutput", room);
				System.Threading.Thread.Sleep(200);
				Assert.Equal(StreamingStatus.Ready, remote.Player.Status);

				// A paused track is paused again on the new output, and the remote shows it paused.
				remote.Send("ReplaceDJListWithAllTracksAndPlay", remote.Address("NowPlaying"));
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Playing);
				remote.Send("PlayPause", remote.Address("NowPlaying"));
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Paused);
				// The first data byte of every play-status event sent so far, in the order it was
				// sent.
				System.Func<byte[]> statuses = () => remote.Device.SentEvents.Where(sent => sent.Token == AtlantaMediaRemoteDevice.PlayStatusEventToken).Select(sent => sent.Data[0]).ToArray();
				// The count is taken before the change, so only the events it causes are counted.
				int before = statuses().Length;
				remote.Send("ChangeAudioOutput", room);
				// The output change must send exactly two play-status events, and the last one
				// must be Paused.
				Remote.WaitFor(() => statuses().Length == before + 2);
				Assert.Equal((byte)StreamingStatus.Paused, statuses().Last());
			}
		}
	}
}

/*
 * Runs named memory-monitor actions against memory objects of a running plug-in. The tests check
 * both the plug-in's state and the monitor's text report. Names that are unknown or do not apply
 * are reported in that text rather than thrown, so those tests assert on the returned string.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm.Monitoring;
using Xunit;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	/// <summary>The memory monitor's actions on the running plug-in.</summary>
	public class MonitorTests
	{
		private static string Run(Remote remote, object node, string methodName, string value)
		{
			// A new monitor writes into its own StringWriter, so each call returns only the text
			// of that run.
			StringWriter output = new StringWriter();
			new MemoryMonitor(remote.Plugin, output).Run(node, methodName, value);
			return output.ToString();
		}

		[Fact]
		public void BuildForwardBuildsTheItemsAndDeleteRemovesThem()
		{
			using (Remote remote = new Remote())
			{
				IMenuBase myMusic = remote.Plugin.MenuBuildInfoCollection["MyMusic"].Menu;
				// BuildForward must create My Music's items and reserve memory for them.
				Run(remote, myMusic.MemoryObject, "BuildForward", null);
				Assert.True(myMusic.Items.Count > 0 && myMusic.Items[0].MemoryObject.IsReserved);
				// The first item is kept so that its memory object can be checked after the menu
				// lets go of it.
				IMenuItem firstItem = myMusic.Items[0];

				Run(remote, myMusic.MemoryObject, "DeleteAllChildMenuItems", null);
				Assert.Equal(0, myMusic.Items.Count);
				// Deleting the items must also release their memory.
				Assert.False(firstItem.MemoryObject.IsReserved);
			}
		}

		[Fact]
		public void SimulatedUserActionRunsTheItemsCommandAndOtherNamesAreReported()
		{
			using (Remote remote = new Remote())
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("MyMusic"));
				remote.Device.SendOpenSelectedFailed(remote.Address("Tracks"));
				IMenuItem track = remote.Plugin.MenuBuildInfoCollection["Tracks"].Menu.Items[1];

				// OpenSelected is also rejected, like an unknown name, because it is not an action
				// the remote sends.
				Assert.Contains("not an action that the remote sends", Run(remote, track.MemoryObject, "SimulateUserAction", "OpenSelected"));
				Assert.Contains("not an action that the remote sends", Run(remote, track.MemoryObject, "SimulateUserAction", "Unknown"));
				Assert.Contains("No action Unknown", Run(remote, track.MemoryObject, "Unknown", null));
				// None of the rejected runs may touch the player, which has never connected.
				Assert.Equal(StreamingStatus.NotConnected, remote.Player.Status);

				// Only an action that the remote really sends runs the item's command, here
				// playing this track.
				Run(remote, track.MemoryObject, "SimulateUserAction", "ReplaceDJListAndPlay");
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Playing && remote.Player.CurrentTrack == track.MediaItem);
			}
		}

		[Fact]
		public void SelectedRowOffsetIsReadBackFromThePageThatHoldsIt()
		{
			using (Remote remote = new Remote())
			{
				IMenuBase myMusic = remote.Plugin.MenuBuildInfoCollection["MyMusic"].Menu;
				// My Music is loaded from the start, and both offsets read 0.
				Assert.Contains("remote 0, PC 0", Run(remote, myMusic.MemoryObject, "ReadSelectedRowOffsetInPhysicalMemory", null));
				// The VirtualAddress shifted right by 8 gives the virtual page, because a page
				// holds at most 256 bytes.
				int physicalBaseAddress = remote.Plugin.PhysicalMemoryManager.FindPage(myMusic.MemoryObject.VirtualAddress >> 8).PhysicalBaseAddress;
				// The monitor reads one byte at the in-page offset plus 7. For example, virtual
				// address 0x000312 is page 3, offset 0x12, so the read is at offset 0x19 of the
				// physical page.
				Assert.Equal(string.Format("read page 0x{0:X02} offset 0x{1:X02} length 1", physicalBaseAddress, (myMusic.MemoryObject.VirtualAddress & 0xFF) + 7),
					remote.Device.Calls.Last());

				remote.Device.SendOpenSelectedFailed(remote.Address("MyMusic"));
				IMenuBase tracks = remote.Plugin.MenuBuildInfoCollection["Tracks"].Menu;
				// Tracks has just been built and is not loaded in the remote, so there is nothing
				// to read.
				Assert.Contains("is not in the remote", Run(remote, tracks.MemoryObject, "ReadSelectedRowOffsetInPhysicalMemory", null));
			}
		}

		[Fact]
		public void CharacterMapIsExportedAsACHeader()
		{
			using (Remote remote = new Remote())
			{
				// GetTempFileName creates the file, which is deleted once its text has been read.
				string path = Path.GetTempFileName();
				byte[] payload = remote.Plugin.CharacterMaps["Small"].MemoryObject.Payload;
				Run(remote, remote.Plugin.CharacterMaps["Small"].MemoryObject, "ExportSmallCharacterMap", path);

				string header = File.ReadAllText(path);
				File.Delete(path);
				Assert.Contains(string.Format("const unsigned char font_small[{0}] = {{", payload.Length), header);
				// Every byte of the payload must appear in order as a two-digit uppercase hex
				// literal, and no other literal may appear.
				Assert.Equal(payload.Select(b => string.Format("0x{0:X2}", b)), Regex.Matches(header, "0x[0-9A-F]{2}").Cast<Match>().Select(m => m.Value));
				// Run without a value, the export reports that it needs one instead of writing
				// anything.
				Assert.Contains("asks for a value", Run(remote, remote.Plugin.CharacterMaps["Big"].MemoryObject, "ExportBigCharacterMap", null));
			}
		}
	}
}

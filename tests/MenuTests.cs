/*
 * Tests how menus become memory objects in virtual pages and how those pages reach the remote:
 * menus built when the remote fails to open them, page faults that copy a page into the device,
 * and the choice of which loaded page to overwrite. Opening a menu and handling a page fault
 * finish before the device call returns, so those tests assert at once. Commands are still awaited
 * with WaitFor.
 */
using System.Linq;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Xunit;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	public class MenuTests
	{
		[Fact]
		public void DynamicMenuIsBuiltWhenTheRemoteFailsToOpenIt()
		{
			using (Remote remote = new Remote())
			{
				IMenuBase radios = remote.Plugin.MenuBuildInfoCollection["AllRadio"].Menu;
				Assert.False(radios.IsParent);

				remote.Device.SendOpenSelectedFailed(radios.MemoryObject.VirtualAddress);

				// The item count is asserted right after the call, so the build must finish before
				// SendOpenSelectedFailed returns.
				Assert.Equal(remote.Library.Radios.Count, radios.Items.Count);
				// Device.Calls records each device operation as text. Building the menu must send
				// at least one event.
				Assert.Contains(remote.Device.Calls, call => call.Contains("event"));
			}
		}

		[Fact]
		public void LongTextIsCutWithTheEllipsisByte()
		{
			using (Remote remote = new Remote())
			{
				StringResourceMemoryObject text = new StringResourceMemoryObject(new string('a', 100));
				// A 100-character text must be cut, giving a minimum allocation of 66 bytes and a
				// payload that ends with the byte 0x85.
				Assert.Equal(66, text.GetMinSizeToAllocate(remote.Plugin.VirtualMemoryManager));
				Assert.Equal(0x85, text.Payload.Last());
			}
		}
	
		[Fact]
		public void PageFaultLoadsThePageIntoTheRemoteAndAnUnknownPageIsIgnored()
		{
			using (Remote remote = new Remote())
			{
				// Virtual page 0 holds the main index table, whose first three bytes must be the
				// Home menu's address, high byte first.
				remote.Device.SendPageFault(0);
				byte[] page = remote.Device.ReadVirtualPage(0);
				Assert.NotNull(page);
				Assert.Equal(remote.Address("Home"), (page[0] << 16) + (page[1] << 8) + page[2]);

				// The test expects no virtual page here. ProcessPageFault then logs a warning and
				// loads nothing, so the device has nothing at that address.
				remote.Device.SendPageFault(0x7FFF);
				Assert.Null(remote.Device.ReadVirtualPage(0x7FFF));
			}
		}

		[Fact]
		public void PagePacketBreakingThePageLifeCycleIsCaught()
		{
			using (Remote remote = new Remote())
			{
				// Page 0x3F was never validated, so the remote cannot request it back.
				Assert.Throws<PhysicalMemoryException>(() => remote.Device.Receive((int)Calbelia.StreamPoint.IO.IAtlantaMediaRemoteEvents.SagaPacketReceived, new byte[] { (byte)Calbelia.StreamPoint.IO.Atlanta.SagaToken.PHM_PAGE_REQUEST, 0x3F }));
			}
		}

		[Fact]
		public void MenuSwitchesBuildOnlyTheirActiveBranch()
		{
			using (Remote remote = new Remote())
			{
				System.Func<string, string[]> ids = menuId =>
				{
					// Item ids are read under the plug-in's lock because the command thread may
					// rebuild these menus at the same time.
					lock (remote.Plugin.SyncRoot)
					{
						return remote.Plugin.MenuBuildInfoCollection[menuId].Menu.Items.OfType<IMenuItem>().Select(item => item.Id).ToArray();
					}
				};
				remote.Device.SendOpenSelectedFailed(remote.Address("MyMusic"));
				remote.Device.SendOpenSelectedFailed(remote.Address("DJList"));
				// At first only one branch of each switch is built: Artists rather than
				// ArtistsBySongs, and DJListPlay while nothing plays.
				Assert.Contains("Artists", ids("MyMusic"));
				Assert.DoesNotContain("ArtistsBySongs", ids("MyMusic"));
				Assert.Contains("DJListPlay", ids("DJList"));
				Assert.DoesNotContain("DJListNowPlaying", ids("DJList"));

				remote.Device.SendOpenSelectedFailed(remote.Address("Settings"));
				remote.Device.SendOpenSelectedFailed(remote.Address("ArtistView"));
				remote.Send("ChangeArtistView", remote.Address("ViewBySongs"));
				// Switching the view must rebuild My Music with the other branch and drop the old
				// one.
				Remote.WaitFor(() => ids("MyMusic").Contains("ArtistsBySongs") && !ids("MyMusic").Contains("Artists"));
				remote.Send("ChangeArtistView", remote.Address("ViewByAlbums"));
				Remote.WaitFor(() => ids("MyMusic").Contains("Artists"));

				remote.Send("ReplaceDJListWithAllTracksAndPlay", remote.Address("NowPlaying"));
				// Once playback starts, the DJ list must switch to its Now Playing branch.
				Remote.WaitFor(() => ids("DJList").Contains("DJListNowPlaying") && !ids("DJList").Contains("DJListPlay"));
			}
		}

		[Fact]
		public void PagePredictorOverwritesNeitherTheIndexTableNorTheShownItems()
		{
			using (Remote remote = new Remote())
			{
				remote.Device.SendOpenSelectedFailed(remote.Address("Settings"));
				remote.Device.SendOpenSelectedFailed(remote.Address("Contrast"));
				remote.Device.SendOpenSelectedFailed(remote.Address("MyMusic"));
				remote.Device.SendOpenSelectedFailed(remote.Address("Tracks"));
				remote.Select(remote.Plugin.MenuBuildInfoCollection["High"].Menu as IMenuItem, 0);
				lock (remote.Plugin.SyncRoot)
				{
					// Pages returns a copy, so faulting pages in this loop does not change the
					// collection being walked. Faulting every page fills the device, so
					// GetPageToOverwrite has to choose among loaded pages.
					foreach (Calbelia.StreamPoint.Vmm.IMemoryPage loaded in remote.Plugin.VirtualMemoryManager.Pages)
					{
						remote.Plugin.VirtualMemoryManager.ProcessPageFault(loaded.VirtualBaseAddress);
					}
					Calbelia.StreamPoint.Vmm.IMemoryPage page = remote.Plugin.GetPageToOverwrite();
					// Not a page of the Contrast choices shown, though they are as deep as the tracks out of sight.
					Assert.DoesNotContain(page.VirtualBaseAddress, remote.Plugin.MenuBuildInfoCollection["Contrast"].Menu.Items.OfType<IMenuItem>().Select(item => item.MemoryObject.VirtualAddress >> 8));
					// Page 0, which holds the index table, must never be chosen.
					Assert.NotEqual(0, page.VirtualBaseAddress);
				}
			}
		}
	}
}

/*
 * Tests wheel navigation in a long track list: fast-item jumps while the wheel spins quickly, and
 * the prefetch window that loads pages around the selection. Select reports a wheel move with a
 * signed speed, where negative means down. LongLibrary supplies enough tracks for both to apply.
 */
using System;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Xunit;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	public class NavigationTests
	{
		/// <summary>A library of 120 tracks, ten a letter from A to L, with the Tracks list built.</summary>
		private static IMenuBase OpenLongTrackList(Remote remote)
		{
			remote.Device.SendOpenSelectedFailed(remote.Address("MyMusic"));
			remote.Device.SendOpenSelectedFailed(remote.Address("Tracks"));
			return remote.Plugin.MenuBuildInfoCollection["Tracks"].Menu;
		}

		private static MusicRepository LongLibrary()
		{
			MusicRepository library = new MusicRepository();
			for (int i = 0; i < 120; i++)
			{
				// The letter is A plus i / 10, so track 37 is titled "D track 037". The D3 format
				// pads the number, so sorting by title keeps the order of i.
				library.AddTrack(new MusicTrack("t" + i, (char)('A' + i / 10) + " track " + i.ToString("D3"), "Artist", "Album", TimeSpan.FromMinutes(3), "t.mp3"));
			}
			return library;
		}

		[Fact]
		public void FastWheelInALongListJumpsToTheNextFastItemUntilItSlows()
		{
			using (Remote remote = new Remote(LongLibrary()))
			{
				IMenuBase tracks = OpenLongTrackList(remote);
				// There is one fast item for each of the twelve letters, and the one for D starts
				// at position 30.
				Assert.Equal(12, tracks.FastItems.Count);
				Assert.Equal(30, tracks.FastItems[3].ItemPosition);

				for (int position = 0; position < 3; position++)
				{
					// Three selections in a row, each at wheel speed −12, count as a fast move
					// down.
					remote.Select(tracks.Items[position], -12);
				}
				// Three fast ticks down from position 2: the item five further leads to the fast item at 10.
				Assert.Same(tracks.FastItems[1].MemoryObject, tracks.Items[7].MemoryObject.OverridenNextItemMemoryObject);

				// A slow tick of −1 must clear the jump that the fast ticks set up.
				remote.Select(tracks.Items[3], -1);
				Assert.Null(tracks.Items[7].MemoryObject.OverridenNextItemMemoryObject);
			}
		}

		[Fact]
		public void PrefetchWindowLoadsTheItemsAroundTheSelectionAndSlidesPastItsThreshold()
		{
			using (Remote remote = new Remote(LongLibrary()))
			{
				IMenuBase tracks = OpenLongTrackList(remote);
				int[] window = null;
				// The handler keeps only the low, medium and high bounds of the latest prefetch.
				remote.Plugin.PrefetchStarted += (item, low, medium, high, lowUseful, highUseful) => window = new[] { low, medium, high };

				remote.Select(tracks.Items[0], 0);
				// Twelve screens of four rows on each side, cut at the list's start.
				Assert.Equal(new[] { 0, 0, 48 }, window);
				// Item 48's page must be loaded in the device, which shows the window was fetched
				// and not only computed.
				Assert.NotNull(remote.Device.ReadVirtualPage(tracks.Items[48].MemoryObject.VirtualAddress >> 8));

				remote.Select(tracks.Items[8], 0);
				// Item 8 is still inside the threshold, so the window does not move.
				Assert.Equal(new[] { 0, 0, 48 }, window);
				remote.Select(tracks.Items[9], 0);
				// Item 9 passes the threshold, and the window slides to 0, 16, 64.
				Assert.Equal(new[] { 0, 16, 64 }, window);
				Assert.NotNull(remote.Device.ReadVirtualPage(tracks.Items[64].MemoryObject.VirtualAddress >> 8));
			}
		}
	}
}

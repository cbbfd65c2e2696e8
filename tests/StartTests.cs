/*
 * Checks the plug-in right after Start: the main index table at virtual address 0 with Home as its
 * root, page 0 loaded in the device, the named command and event dictionaries, and character maps
 * whose payloads hold drawable glyphs.
 */
using System.Linq;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Xunit;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartBuildsTheImageWithTheIndexTableAtAddressZero()
		{
			using (Remote remote = new Remote())
			{
				Assert.Equal(0, remote.Plugin.MainIndexTable.MemoryObject.VirtualAddress);
				Assert.Equal("Home", remote.Plugin.MainIndexTable.RootMenu.Id);
				Assert.NotNull(remote.Device.ReadVirtualPage(0));
				foreach (string dictionary in new[] { "RoutedCommands", "DirectCommands", "Attributes", "HardwareEvents", "Actions" })
				{
					Assert.True(remote.Plugin.Dictionaries.ContainsKey(dictionary), dictionary);
				}
				foreach (ICharacterMapResource map in remote.Plugin.CharacterMaps)
				{
					byte[] payload = map.MemoryObject.Payload;
					Assert.Equal(map.FontHeightInPixels, payload[1]);
					// Skipping 4 bytes plus 3 for each entry counted in payload[3] leaves the
					// glyph columns; a count of 10 skips 34 bytes. At least one column must be
					// non-zero.
					Assert.Contains(payload.Skip(4 + 3 * payload[3]), column => column != 0);

					// A string measures as the glyphs that the map draws for its code-page bytes.
					string text = "\u00E9\u2019";
					// Each code-page byte is decoded back to a single character and measured
					// alone, and the sum must equal the width of the whole string.
					Assert.Equal(System.Text.Encoding.Default.GetBytes(text).Sum(code => map.GetWidthInPixels(System.Text.Encoding.Default.GetChars(new[] { code })[0])), map.GetWidthInPixels(text));
				}
			}
		}
	}
}

/*
 * Host example: plays the StreamPoint host's part against the stand-ins in stubs/. It creates the
 * plug-in, starts it, prints what is needed to form the remote's packets (image summary, command
 * codes, menu addresses), then feeds each line of standard input to the plug-in as a packet that
 * the remote sends, until EOF or "quit".
 */
using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using Calbelia.Profile;
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;
using Calbelia.StreamPoint.Vmm.Monitoring;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Example
{
	internal static class Program
	{
		/// <summary>
		/// The dictionaries FindCommand searches, in this order, so a name found in both resolves
		/// to the RoutedCommands code.
		/// </summary>
		private static readonly string[] CommandDictionaries = { "RoutedCommands", "DirectCommands" };

		/// <summary>
		/// Main sets these once, before the input loop, and every helper reads them from there.
		/// </summary>
		private static StandInAtlantaMediaRemote s_device;
		private static StandInSoundController s_sound;
		private static StandInMediaPlayer s_player;
		private static AtlantaMediaRemoteDevice s_plugin;
		private static MemoryMonitor s_monitor;

		private static int Main()
		{
			ProductId.Current = new ProductId("AtlantaExample");
			s_device = new StandInAtlantaMediaRemote(AtlantaMediaRemoteDevice.PhysicalPageCount, AtlantaMediaRemoteDevice.PageSize);
			MusicRepository library = MusicRepository.Load(MusicRepository.DefaultLibraryPath);
			s_sound = new StandInSoundController("Living room", "Kitchen", "Bedroom");
			s_player = new StandInMediaPlayer(1);
			s_plugin = new AtlantaMediaRemoteDevice(new StandInStreamPoint(library, s_sound), s_device, library, s_player, s_sound);
			// Start has to run before the prints and the monitor, because Start is what builds the
			// index table, the character maps and the dictionaries they read.
			s_plugin.Start();
			s_monitor = new MemoryMonitor(s_plugin, Console.Out);

			PrintImage();
			PrintCommands();
			PrintMenus();
			Console.WriteLine("Type packets \"<event> <hex bytes>\" (23 = SendEvent, 21 = PageFault), or cmd <name> <address>, open <address>, page <base>, prompt <type> <title> <message>, tick <seconds>, monitor <address or map> [<action> [<value>]], menus, status, quit.");

			string line;
			// ReadLine returns null at end of input, which ends the loop just as quit does.
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with # are skipped without being echoed, so an
				// input script can carry notes.
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				// The echo comes before the quit check, so quit itself is echoed.
				Console.WriteLine("> " + line);
				if (line == "quit")
				{
					break;
				}
				try
				{
					// RemoveEmptyEntries lets words be separated by several spaces or tabs; after
					// the trim and the empty check, the array always has at least one word.
					Execute(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
				}
				catch (Exception exception)
				{
					// A missing word (index out of range) or a bad number only prints the
					// exception, and the next line is still read.
					Console.WriteLine("error: " + exception);
				}
				// Commands run on the plug-in's queue thread: let them print before the next line.
				Thread.Sleep(300);
			}

			s_plugin.ShutDown();
			return 0;
		}

		private static void Execute(string[] words)
		{
			// Any first word that is not a keyword is taken as a raw packet.
			switch (words[0])
			{
				case "cmd":
					byte[] code = FindCommand(words[1]);
					if (code == null)
					{
						Console.WriteLine("no command " + words[1]);
						return;
					}
					// Only the first byte of the dictionary's code goes to the remote, and it is
					// the same byte PrintCommands lists.
					s_device.SendCommandToPc(code[0], ParseNumber(words[2]));
					break;
				case "open":
					s_device.SendOpenSelectedFailed(ParseNumber(words[1]));
					break;
				case "page":
					s_device.SendPageFault(ParseNumber(words[1]));
					break;
				case "prompt":
					// The host asks for a prompt; a blocking one is waited for off the input thread.
					IPromptBox promptBox = s_plugin.CreatePromptBox((PromptType)Enum.Parse(typeof(PromptType), words[1]),
						words[2], string.Join(" ", words, 3, words.Length - 3), true);
					// Show can block, so it runs on a pool thread; the input loop keeps reading,
					// and a later line can answer the prompt.
					ThreadPool.QueueUserWorkItem(delegate { Console.WriteLine("[Host] prompt answered: " + promptBox.Show()); });
					break;
				case "tick":
					s_player.Tick(ParseNumber(words[1]));
					break;
				case "monitor":
					// The memory monitor shows the object at a virtual address, or a character map by its id, or runs its action.
					object node = FindMonitorNode(words[1]);
					if (node == null)
					{
						Console.WriteLine("no memory object at " + words[1]);
					}
					else if (words.Length == 2)
					{
						s_monitor.Show(node);
					}
					else
					{
						s_monitor.Run(node, words[2], words.Length > 3 ? words[3] : null);
					}
					break;
				case "menus":
					PrintMenus();
					break;
				case "status":
					PrintStatus();
					break;
				default:
					// Raw packet: the event number is decimal and the bytes are hex without 0x, so
					// "21 01 02" sends event 21 with {0x01, 0x02}, which the plug-in's page-fault
					// handler reads as page base 0x0102.
					byte[] packet = new byte[words.Length - 1];
					for (int i = 0; i < packet.Length; i++)
					{
						packet[i] = byte.Parse(words[i + 1], NumberStyles.HexNumber);
					}
					s_device.Receive(int.Parse(words[0]), packet);
					break;
			}
		}

		/// <summary>Decimal, or hexadecimal with 0x.</summary>
		private static int ParseNumber(string text)
		{
			// The 0x prefix is matched in either case, so "0x1F" and "0X1F" both give 31, as does
			// "31".
			return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
				? int.Parse(text.Substring(2), NumberStyles.HexNumber) : int.Parse(text);
		}

		/// <summary>
		/// Without 0x the text is a character map id; with 0x it is an address whose high bits pick
		/// the page and whose low byte is the offset, so 0x0123 gives page 1, offset 0x23.
		/// </summary>
		private static object FindMonitorNode(string addressOrId)
		{
			if (!addressOrId.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				ICharacterMapResource map = s_plugin.CharacterMaps[addressOrId];
				return map == null ? null : map.MemoryObject;
			}
			int address = ParseNumber(addressOrId);
			// This is the lock the plug-in holds while it loads pages in Start and on page faults,
			// so the page is not replaced mid-lookup.
			lock (s_plugin.SyncRoot)
			{
				IMemoryPage page = s_plugin.VirtualMemoryManager.GetPage(address >> 8);
				return page == null ? null : page.MemoryBlocks.GetFromOffset(address & 0xFF);
			}
		}

		private static byte[] FindCommand(string name)
		{
			foreach (string dictionary in CommandDictionaries)
			{
				// The as cast skips a dictionary that is missing or of another type; PrintCommands
				// casts directly, so there both dictionaries must be present.
				INameByteArrayCollection commands = s_plugin.Dictionaries[dictionary] as INameByteArrayCollection;
				if (commands != null && commands.Contains(name))
				{
					return commands[name];
				}
			}
			return null;
		}

		private static void PrintImage()
		{
			int pages = 0;
			int objects = 0;
			int bytes = 0;
			IVirtualMemoryManagement memory = s_plugin.VirtualMemoryManager;
			lock (memory.SyncRoot)
			{
				foreach (IMemoryPage page in memory.Pages)
				{
					pages++;
					foreach (IMemoryBlock block in page.MemoryBlocks)
					{
						objects++;
						bytes += block.Size;
					}
				}
			}
			// X06 prints the address as six hex digits, the 24-bit width that the open-menu event
			// sends.
			Console.WriteLine("Image: {0} pages of {1} bytes, {2} memory objects, {3} bytes; index table at 0x{4:X06}.",
				pages, memory.PageSize, objects, bytes, s_plugin.MainIndexTable.MemoryObject.VirtualAddress);
			foreach (ICharacterMapResource map in s_plugin.CharacterMaps)
			{
				Console.WriteLine("Character map {0} (index {1}): {2} px, {3} glyphs, {4} bytes.",
					map.Id, map.Index, map.FontHeightInPixels, map.MemoryObject.Payload[3], map.MemoryObject.Payload.Length);
			}
		}

		private static void PrintCommands()
		{
			foreach (string dictionary in CommandDictionaries)
			{
				INameByteArrayCollection commands = (INameByteArrayCollection)s_plugin.Dictionaries[dictionary];
				ArrayList names = new ArrayList(commands.Names);
				// The ordinal sort gives the same listing order whatever order the dictionary
				// holds its names in.
				names.Sort(StringComparer.Ordinal);
				Console.WriteLine("{0} ({1}):", dictionary, names.Count);
				foreach (string name in names)
				{
					Console.WriteLine("  0x{0:X02} {1}", commands[name][0], name);
				}
			}
		}

		private static void PrintMenus()
		{
			Console.WriteLine("Menus (address, id, title):");
			PrintMenu(s_plugin.MainIndexTable.RootMenu, 1);
			foreach (string promptType in Enum.GetNames(typeof(PromptType)))
			{
				// Only prompt types that have build info and a reserved menu object are printed
				// after the root menu's tree.
				if (s_plugin.MenuBuildInfoCollection.Contains(promptType) && s_plugin.MenuBuildInfoCollection[promptType].Menu.MemoryObject.IsReserved)
				{
					PrintMenu(s_plugin.MenuBuildInfoCollection[promptType].Menu, 1);
				}
			}
		}

		private static void PrintMenu(IMenuBase menu, int level)
		{
			string title = menu.Attributes != null && menu.Attributes.Count > 0 ? Convert.ToString(menu.Attributes[0].Value) : string.Empty;
			// "(none)  " is padded to eight characters, the width of "0x" plus six digits, so the
			// ids stay in one column.
			string address = menu.MemoryObject != null && menu.MemoryObject.IsMapped ? string.Format("0x{0:X06}", menu.MemoryObject.VirtualAddress) : "(none)  ";
			// Two spaces of indent per level, so the root at level 1 starts at column 2 and each
			// child is two deeper.
			Console.WriteLine("{0}{1} {2} \"{3}\"", new string(' ', 2 * level), address, menu.Id, title);
			if (menu.Items != null)
			{
				foreach (IMenuBase item in menu.Items)
				{
					PrintMenu(item, level + 1);
				}
			}
		}

		private static void PrintStatus()
		{
			MusicTrack track = s_player.CurrentTrack;
			Console.WriteLine("Status: {0}, track {1}: {2}, at {3} s; volume {4:0.0} dB{5}; DJ list {6} tracks; remote shows volume {7}{8}.",
				s_player.Status, s_player.CurrentPosition, track == null ? "(none)" : track.ToString(), s_player.CurrentPlayerPosition,
				s_sound.Volume.Level, s_sound.Volume.Mute ? " muted" : string.Empty, s_player.Tracks.Count,
				s_device.VolumeLevel, s_device.Mute ? " muted" : string.Empty);
		}
	}
}

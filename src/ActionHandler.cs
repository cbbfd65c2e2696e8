/*
 * Turns packets from the remote into actions on the PC. The first byte of each event selects one
 * of two cases: a command request, which carries a command code and a 24-bit menu item address, or
 * an open failure, which carries a menu address. Addresses resolve to menu objects through the
 * physical memory pages, falling back to the virtual memory manager. Command codes map to command
 * ids through two tables built once from the device dictionaries. Routed commands run with a query
 * or a menu id; direct commands run with the item's media item or answer a pending prompt.
 */
using System;
using System.Collections;
using System.Xml;
using Calbelia.Diagnostics.Log;
using Calbelia.Logix;
using Calbelia.Profile;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;
using Calbelia.Xml;
using Log=Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// This class allows us to listen to the device events and process them.
	/// </summary>
	sealed class ActionHandler : Disposable
	{
		#region Fields

		/// <summary>
		/// Will hold the current <see cref="AtlantaMediaRemoteDevice"/>.
		/// </summary>
		private AtlantaMediaRemoteDevice m_mediaRemote = null;

		/// <summary>
		/// Will hold the current <see cref="IAtlantaMediaRemote"/>.
		/// </summary>
		private IAtlantaMediaRemote m_device = null;

		/// <summary>
		/// Manages the <see cref="MemoryObject"/>s that are created from some <see cref="IMenuBase"/>.
		/// </summary>
		private IVirtualMemoryManagement m_virtualMemoryManager = null;

		/// <summary>
		/// The list of commands executed by a single keystroke.
		/// </summary>
		private Hashtable m_routedCommands = null;

		/// <summary>
		/// The list of commands executed by specific device touches.
		/// </summary>
		private Hashtable m_directCommands = null;

		/// <summary>
		/// Will hold the command manager to create commands properly in a loosely coupled manner
		/// </summary>
		private IMediaRemoteCommandManager m_commandManager = null;

		/// <summary>
		/// Holds the list of prompts - promptId occures<->prompt
		/// and roomId occures<->prompt(twice the same prompt)
		/// </summary>
		private IPromptManager m_promptManager = null;
		#endregion

		#region Public properties

		/// <summary>
		/// Both handlers lock this object inside the device SyncRoot lock; keep that order in any
		/// new code that takes both.
		/// </summary>
		private IPhysicalMemory PhysicalMemoryManager
		{
			get
			{
				return m_virtualMemoryManager.PhysicalMemory;
			}
		}
		#endregion

		private ActionHandler()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="mediaRemote">The <see cref="AtlantaMediaRemoteDevice"/> that will be used.</param>
		/// <param name="device">The <see cref="IAtlantaMediaRemote"/> that will be used.</param>
		/// <param name="virtualMemoryManager">The <see cref="IVirtualMemoryManagement"/> to use.</param>
		/// <param name="commandManager">The command manager instance that will be needed to create
		/// and return appropriate commands.</param>
		public ActionHandler(
			AtlantaMediaRemoteDevice mediaRemote,
			IAtlantaMediaRemote device,
			IVirtualMemoryManagement virtualMemoryManager,
			IMediaRemoteCommandManager commandManager)
		{
			m_mediaRemote = mediaRemote;
			m_device = device;
			m_virtualMemoryManager = virtualMemoryManager;

			// The code tables are read from the device dictionaries, so m_mediaRemote must already
			// be set. The event subscription comes last, so no packet is handled before the tables
			// and the command manager are ready.
			OrganizeCommandsByCodeKey();

			m_commandManager = commandManager;
			EventReceiver.Get(m_device).AddEvent((int)IAtlantaMediaRemoteEvents.SendEvent, new EventHandler(
				OnEventReceived));
		}

		/// <summary>
		/// <see cref="IDisposable.Dispose"/>
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry(disposing);

			if (disposing)
			{
				// Unregisters from the event receiver only on explicit disposal; the finalizer
				// path does nothing here.
				EventReceiver.Close(this);
			}

			Log.MethodExit();
		}

		/// <summary>
		/// Sets the reference of the <see cref="IPromptManager"/> to use.
		/// </summary>
		/// <param name="promptManager">The prompt manager instance.</param>
		public void SetPromptManager(IPromptManager promptManager)
		{
			// Must be called before any prompt answer arrives, because direct commands on prompt
			// items go straight to this manager.
			m_promptManager = promptManager;
		}
		
		/// <summary>
		/// Called when device sends an event.
		/// </summary>
		/// <param name="args">The <see cref="EventReceivedArgs"/> instance containing the message.</param>
		private void OnEventReceived(object sender, EventArgs args)
		{
			byte[] data = (byte[])(args as EventReceivedArgs).Packet;

			// The first byte is the event token, and how the remaining bytes are read depends on
			// it.
			switch ((SendEventToken)data[0])
			{
				case SendEventToken.PcCommandToForeground:
					byte commandCode = data[1];
					// Three bytes form a big-endian 24-bit address: 0x01, 0x02, 0x03 give
					// 0x010203.
					int menuItemVirtualAddress = (((data[2] << 8) + data[3]) << 8) + data[4];

					this.ProcessCommandToPc(commandCode, menuItemVirtualAddress);

					break;

				case SendEventToken.OpenSelectedFailed:
					int menuVirtualAddress = (((data[1] << 8) + data[2]) << 8) + data[3];

					// The waiting screen stays up while the menu is looked up and possibly
					// rebuilt, and is hidden once processing returns.
					m_mediaRemote.ShowWaitingScreen();
					this.ProcessOpenSelectedFailed(menuVirtualAddress);
					m_mediaRemote.HideWaitingScreen();

					break;

				case SendEventToken.SelectionChanged:
					IMenuItem selectedItem;
					lock (this.PhysicalMemoryManager)
					{
						selectedItem = GetMenu((((data[1] << 8) + data[2]) << 8) + data[3]) as IMenuItem;
					}

					if (selectedItem != null)
					{
						m_mediaRemote.ChangeSelectedItem(selectedItem, (sbyte)data[4]);
					}

					break;
			}
		}

		/// <summary>
		/// This function will organize the commands by codekey to make easy their access.
		/// </summary>
		private void OrganizeCommandsByCodeKey()
		{
			INameByteArrayCollection dictionary =
			   m_mediaRemote.Dictionaries[Constants.Dictionaries.RoutedCommands] as INameByteArrayCollection;

			m_routedCommands = new Hashtable(dictionary.Names.Count);

			foreach (string name in dictionary.Names)
			{
				// Each entry is keyed by the first byte of its array, stored as a boxed byte so
				// that lookups with the byte code from the packet compare equal. Two entries
				// sharing a first byte make Hashtable.Add throw.
				m_routedCommands.Add(dictionary[name][0], name);
			}

			dictionary = m_mediaRemote.Dictionaries[Constants.Dictionaries.DirectCommands] as INameByteArrayCollection;
			m_directCommands = new Hashtable(dictionary.Names.Count);

			foreach (string name in dictionary.Names)
			{
				m_directCommands.Add(dictionary[name][0], name);
			}
		}

		/// <summary>
		/// Processes a command requested by the device.
		/// </summary>
		/// <param name="actionCode">The index of the code in the <see cref="Constants.Dictionaries.RoutedCommands"/>
		/// dictionary.</param>
		/// <param name="menuItemVirtualAddress">The menu item that raised the command.</param>
		private void ProcessCommandToPc(byte actionCode, int menuItemVirtualAddress)
		{
			lock (m_mediaRemote.SyncRoot)
			{
				IMenuBase currentMenuBase = null;

				lock (this.PhysicalMemoryManager)
				{
					currentMenuBase = GetMenu(menuItemVirtualAddress);
				}

				if (currentMenuBase == null)
				{
					Log.Warning("Could not find a menu item corresponding to virtual address 0x{0:X06}", menuItemVirtualAddress);
					return;
				}

				IMenuItem currentMenuItem = currentMenuBase as IMenuItem;

				// A code found in the routed table takes precedence over the direct table; a code
				// found in neither is reported and ignored.
				if (m_routedCommands.ContainsKey(actionCode))
				{
					TreateRoutedCommand(currentMenuItem, m_routedCommands[actionCode] as string, actionCode);
				}
				else if (!m_directCommands.ContainsKey(actionCode))
				{
					Log.Warning("Unknown command code 0x{0:X02}", actionCode);
				}
				else
				{
					TreateDirectCommand(currentMenuItem, m_directCommands[actionCode] as string);
				}
			}
		}

		/// <summary>
		/// Processes the failure while trying to open a menu. In this case, a notification will be
		/// shown if the <paramref name="menuVirtualAddress"/> refers to the Internet Radio menu
		/// or Rooms menu.
		/// </summary>
		/// <param name="menuVirtualAddress">The menu that failed to open.</param>
		private void ProcessOpenSelectedFailed(int menuVirtualAddress)
		{
			lock (m_mediaRemote.SyncRoot)
			{
				IMenuBase menuBase = null;

				lock (this.PhysicalMemoryManager)
				{
					menuBase = GetMenu(menuVirtualAddress);
				}

				if (menuBase == null)
				{
					Log.Warning("Could not find a menu corresponding to virtual address 0x{0:X06}", menuVirtualAddress);
					return;
				}

				// A non-empty include is reset to empty before the menu is rebuilt or opened; an
				// empty one is left alone.
				if (menuBase.Include.Length != 0)
				{
					menuBase.Include = String.Empty;
				}

				if (!menuBase.IsParent)
				{
					ProductSettings.SetCurrentUICulture();

					// The builder attribute on the menu's XML node names the memory builder to
					// use, which must be a MenuMemoryBuilder. The build goes one level forward,
					// and dirty physical pages are invalidated afterwards.
					string menuBuilder = new XmlNodeHandle(menuBase.Node.Attributes[
						Constants.Xml.Attributes.Builder]).GetString();

					(m_mediaRemote.MemoryBuilders[menuBuilder] as MenuMemoryBuilder).BuildForward(
						menuBase, 1);

					PhysicalMemoryManager.InvalidateDirtyPages();
				}

				m_mediaRemote.SetSettingCheckMark(menuBase.Id);

				// IsParent is checked again because the rebuild above can give the menu children.
				// A menu still without children gets a notification only for the ids AllRadio and
				// Rooms.
				if (menuBase.IsParent)
				{
					m_mediaRemote.Open(menuBase);
				}
				else if (menuBase.Id == "AllRadio")
				{
					ProductSettings.SetCurrentUICulture();

					IPromptBox notification = m_mediaRemote.CreateNotification(
						Resources.InternetRadio, Resources.NoStations, true);

					notification.Show();
				}
				else if (menuBase.Id == "Rooms")
				{
					ProductSettings.SetCurrentUICulture();

					IPromptBox notification = m_mediaRemote.CreateNotification(
						Resources.Rooms, Resources.NoRooms, true);

					notification.Show();
				}
			}
		}

		/// <summary>
		/// Executes a routed command. The command will set a back reference, thus
		/// <see cref="IMediaRemoteCommand.IsTriggered"/> will be true. The 'Direct' command will
		/// be associated to a <see cref="CommandStack"/> for invokation, otherwise the logic code
		/// will invoke the command within the OnEventReceived handler.
		/// </summary>
		/// <param name="currentMenuItem">The command owner.</param>
		/// <param name="commandId">Should correspond to the the commandId of a
		/// <see cref="IMediaRemoteCommand"/>.</param>
		/// <param name="actionCode">The action code corresponding to the action from the button press.</param>
		private void TreateRoutedCommand(IMenuItem currentMenuItem, String commandId, byte actionCode)
		{
			// The query is chosen in this order: the item's own query, else the parent's, else a
			// new empty query when the item has no id. If none applies, the menu id is sent
			// instead.
			Query currentMenuItemQuery = currentMenuItem.Query;
			String menuId = currentMenuItem.Id;

			if (currentMenuItemQuery == null)
			{
				IMenuBase parent = currentMenuItem.Parent;
				currentMenuItemQuery = parent.Query;

				if (currentMenuItemQuery == null && menuId.Length == 0)
				{
					currentMenuItemQuery = new Query();
				}

				if (currentMenuItemQuery != null)
				{
					foreach (IBinding binding in currentMenuItem.Bindings)
					{
						foreach (IAction action in binding.Actions)
						{
							// Only on the parent or new-query path, actions whose first parameter
							// equals the pressed code set the sort. "None" clears it, an empty
							// sequence leaves it unchanged, and the last matching action wins.
							if (action.Parameters.Length > 0)
							{
								if (action.Parameters[0] == actionCode && 
									action.Sequence.Length != 0)
								{
									currentMenuItemQuery.Sort = 
										(action.Sequence == "None" ? String.Empty : action.Sequence);
								}
                            }
						}
					}
				}
			}

			IMediaRemoteCommand command = m_commandManager.GetCommand(commandId);

			if (currentMenuItemQuery != null)
			{
				Log.Info(String.Format("Execute routed command: {0}, query: {1}",
					command.ToString(), currentMenuItemQuery), null);
				command.Execute(currentMenuItemQuery);
			}
			else
			{
				Log.Info(String.Format("Execute routed command: {0}, menuId: {1}", command.ToString(), menuId), null);

				//Send the menu ID to initialize the command's query, so that filtering can happen
				command.Execute(menuId);
			}
		}

		/// <summary>
		/// Executes a direct command. The command will not have a back reference, and
		/// will consequently not be associated to a <see cref="CommandStack"/>.
		/// </summary>
		private void TreateDirectCommand(IMenuItem currentMenuItem, String commandId)
		{
			MediaItem mediaItem = currentMenuItem.MediaItem;

			// Prompt items are not run as commands: the command id goes to the prompt manager as
			// the answer, and nothing else happens.
			if (mediaItem is PromptItem)
			{				
				IPrompt prompt = (mediaItem as PromptItem).Prompt;

				if (m_promptManager == null)
				{
					Log.Error("ActionHandler : PromptManager is null!");
				}

				m_promptManager.ProcessPromptAnswer(prompt, commandId);
				return;
			}

			IMediaRemoteCommand command = m_commandManager.GetCommand(commandId);
			// The command receives the media item and its position among sibling items that carry
			// a keyed media item.
			int index = RetrieveIndexWithinMediaItems(currentMenuItem);
			command.Execute(mediaItem, index);
		}

		/// <summary>
		/// Computes the position of an item amongst the other items that have a <see cref="MediaItem"/>.
		/// </summary>
		/// <param name="currentMenuItem">The menu item whose initial index is computed.</param>
		/// <returns>The new index.</returns>
		private int RetrieveIndexWithinMediaItems(IMenuItem currentMenuItem)
		{
			int index = 0;
			IMenuBase menuBase = currentMenuItem.Parent;

			// Counts the keyed media items before the current one. For siblings A (keyed), B (no
			// media), C (keyed) and then the current D, the result is 2. If the current item has
			// no keyed media item, the loop never breaks and every keyed sibling is counted.
			foreach(IMenuItem menuItem in menuBase.Items)
			{
				if(menuItem.MediaItem!=null && menuItem.MediaItem.HasKey)
				{
					if(currentMenuItem.Index == menuItem.Index)
					{
						break;
					}
					index++;
				}
			}

			return index;
		}

		/// <summary>
		/// Retrieves the <see cref="IMenuBase"/> corresponding to a virtual address.
		/// </summary>
		private IMenuBase GetMenu(int virtualAddress)
		{
			Log.MethodEntry(String.Format("0x{0:X06}", virtualAddress));

			// The upper 16 bits select the page and the low byte is the offset inside it: 0x010203
			// reads page 0x0102 at offset 0x03.
			int virtualBase = virtualAddress >> 8;
			IMemoryPage page = PhysicalMemoryManager.FindPage(virtualBase);

			if (page == null)
			{
				Log.Info("Page of virtual base address {0} does not exist in physical memory.", 
					String.Format("0x{0:X04}", virtualBase));
				// A page missing from physical memory is requested from the virtual memory
				// manager; null is returned only if that also fails.
				page = m_virtualMemoryManager.GetPage(virtualBase);

				if (page == null)
				{
					Log.MethodExit(null);
					return null;
				}
			}

			IMemoryBlock blockContainingRequestedAddress = page.MemoryBlocks.GetFromOffset(
				virtualAddress & 0xFF);

			if (blockContainingRequestedAddress == null)
			{
				Log.Info("Block of virtual address 0x{0:X06} does not exist.", virtualAddress);
				Log.MethodExit(null);
				return null;
			}

			// An address that lands on a block that is not a menu memory object yields null, which
			// both callers log as not found.
			if (!(blockContainingRequestedAddress is IMenuMemoryObject))
			{
				Log.Info("Block of virtual address 0x{0:X06} does not correspond to a menu memory object.", virtualAddress);
				Log.MethodExit(null);
				return null;
			}

			IMenuBase menuBase = (blockContainingRequestedAddress as IMenuMemoryObject).MenuComponent;
			Log.MethodExit(menuBase);
			return menuBase;
		}

		[NonSerialized]
		private static readonly Log.Log Log = new Log.Log();
	}
}

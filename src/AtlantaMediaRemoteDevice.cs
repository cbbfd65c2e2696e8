/*
 * The plug-in's entry: the host creates it with the remote and the player's parts, then calls
 * Start and, at the end, ShutDown. It owns the memory image of the remote (built from Device.xml
 * by the memory builders), the paging, the command manager, the action handler, the prompts, the
 * volume mirroring and the navigation, and offers the calls the commands make on the remote.
 */
using System;
using System.Collections;
using System.Xml;

using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Commands;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;
using Calbelia.Collections;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// The Atlanta media remote as seen by the host.
	/// </summary>
	public sealed class AtlantaMediaRemoteDevice : IMediaRemoteDevice, IMediaRemoteObjects, IVirtualMemoryControl, IDisposable
	{
		#region Fields
		private IStreamPoint m_streamPoint;
		private IAtlantaMediaRemote m_device;
		private MusicRepository m_musicRepository;
		private IMediaPlayer m_mediaPlayer;
		private ISoundController m_soundController;

		private object m_syncRoot = new object();
		private MediaRemoteConfiguration m_configuration;
		private MemoryBuilderSet m_memoryBuilders;
		private Hashtable m_dictionaries = new Hashtable();
		private IIndexTable m_mainIndexTable;
		private ISharedBindingListSet m_sharedBindingLists;
		private IStencilList m_stencils;
		private ICharacterMapList m_characterMaps;
		private IMenuSwitchList m_menuSwitches;
		private IMenuBuildInfoCollection m_menuBuildInfoCollection;

		private IPhysicalMemory m_physicalMemory;
		private PhysicalMemoryChecker m_physicalMemoryChecker;
		private IVirtualMemoryManagement m_virtualMemory;
		private AtlantaMediaRemoteVolume m_volume;

		private StreamingNotifier m_streamingNotifier;
		private MediaRemoteCommandManager m_commandManager;
		private ActionHandler m_actionHandler;
		private PromptManager m_promptManager;
		private NavigationManager m_navigationManager;
		private FastTransition m_fastTransition;
		private PrefetchWindow m_prefetchWindow;
		private DJListDataProvider m_djListDataProvider;
		private IMenuBase m_currentMenu;
		private PagePredictor m_pagePredictor = new PagePredictor();
		/// <summary>Items kept in memory on each side of the current one.</summary>
		private const int PrefetchItemCount = 4;
		private static readonly Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
		#endregion

		/// <summary>Bytes in a page: a virtual address is its page's base address and one offset byte.</summary>
		public const int PageSize = 256;
		/// <summary>Pages the remote holds.</summary>
		public const int PhysicalPageCount = 64;
		/// <summary>Pages of the memory image: 16-bit base addresses.</summary>
		public const int VirtualPageCount = 65536;
		/// <summary>Priority of what stays in memory for the whole session (the index table).</summary>
		private const int PermanentPriority = 0;

		/// <summary>Token of the event that tells the remote to open the menu at a 24-bit address.</summary>
		public const byte OpenMenuEventToken = 0x01;
		/// <summary>Token of the event that tells the remote to show or hide the waiting screen.</summary>
		public const byte WaitingScreenEventToken = 0x02;
		/// <summary>Tokens of the now-playing display's updates: play status, status bar text, progress.</summary>
		public const byte PlayStatusEventToken = 0x03;
		public const byte StatusBarTextEventToken = 0x04;
		public const byte StreamingProgressEventToken = 0x05;

		public AtlantaMediaRemoteDevice(IStreamPoint streamPoint, IAtlantaMediaRemote device, MusicRepository musicRepository,
			IMediaPlayer mediaPlayer, ISoundController soundController)
		{
			m_streamPoint = streamPoint;
			m_device = device;
			m_musicRepository = musicRepository;
			m_mediaPlayer = mediaPlayer;
			m_soundController = soundController;
		}

		/// <summary>
		/// Builds the memory image from Device.xml with the index table at virtual address 0, and
		/// joins the paging, the commands, the action handler, the prompts and the volume to the
		/// remote.
		/// </summary>
		public void Start()
		{
			lock (m_syncRoot)
			{
				m_configuration = new MediaRemoteConfiguration();
				m_physicalMemory = new PhysicalMemory(PhysicalPageCount, PageSize, m_device);
#if DEBUG
				// Debug builds check every page packet against the remote's page life cycle.
				m_physicalMemoryChecker = new PhysicalMemoryChecker(PhysicalPageCount, PageSize, m_device);
#endif
				m_virtualMemory = new VirtualMemoryManager(m_physicalMemory, VirtualPageCount, PageSize, this);
				m_memoryBuilders = new MemoryBuilderSet(this, this);
				m_menuBuildInfoCollection = new MenuBuildInfoCollection();
				m_menuSwitches = new MenuSwitchList();
				m_djListDataProvider = new DJListDataProvider(m_mediaPlayer);

				IndexTable indexTable = new IndexTable();
				m_mainIndexTable = indexTable;
				indexTable.MemoryObject.Reserve(m_virtualMemory, PermanentPriority);

				m_dictionaries = m_memoryBuilders["Dictionaries"].Build(m_configuration.Dictionaries) as Hashtable;
				m_stencils = m_memoryBuilders["StencilList"].Build(m_configuration.Stencils) as IStencilList;
				m_characterMaps = m_memoryBuilders["CharacterMaps"].Build(m_configuration.CharacterMaps) as ICharacterMapList;
				m_sharedBindingLists = m_memoryBuilders["BindingLists"].Build(m_configuration.BindingLists) as ISharedBindingListSet;
				indexTable.RootMenu = m_memoryBuilders[m_configuration.RootMenu].Build(m_configuration.RootMenu) as IRootMenu;
				indexTable.PermanentBindings = indexTable.RootMenu.Bindings;

				EventReceiver.Get(m_device).AddEvent((int)IAtlantaMediaRemoteEvents.PageFault, new EventHandler(OnPageFault));

				m_streamingNotifier = new StreamingNotifier(m_mediaPlayer);
				m_commandManager = new MediaRemoteCommandManager();
				CommandSet.AddAll(m_commandManager, this, m_musicRepository, m_mediaPlayer, m_streamingNotifier);
				m_actionHandler = new ActionHandler(this, m_device, m_virtualMemory, m_commandManager);
				m_promptManager = new PromptManager(m_streamPoint, this);
				m_actionHandler.SetPromptManager(m_promptManager);
				m_navigationManager = new NavigationManager();
				m_volume = new AtlantaMediaRemoteVolume(this);
				m_volume.Enabled = true;

				OnUserPreferencesChanged(this, new UserPreferencesEventArgs(UserPreferences.Contrast));
				OnUserPreferencesChanged(this, new UserPreferencesEventArgs(UserPreferences.KeypadBacklight));
				OnUserPreferencesChanged(this, new UserPreferencesEventArgs(UserPreferences.LcdDisplayLightDuration));
				OnUserPreferencesChanged(this, new UserPreferencesEventArgs(UserPreferences.ArtistView));
				UserPreferences.Changed += new UserPreferencesEventHandler(OnUserPreferencesChanged);

				// The image goes to the remote as far as its pages go; the rest comes on page faults.
				foreach (IMemoryPage page in m_virtualMemory.Pages)
				{
					m_virtualMemory.ProcessPageFault(page.VirtualBaseAddress);
				}
			}
		}

		/// <summary>A remote setting that the user changed, or that was stored, goes to the remote.</summary>
		private void OnUserPreferencesChanged(object sender, UserPreferencesEventArgs e)
		{
			if (e.Value is Contrast)
			{
				m_device.BeginSetContrast(Convert.ToByte(e.Value));
			}
			else if (e.Value is KeypadBacklight)
			{
				m_device.BeginSetKeypadBacklight(Convert.ToByte(e.Value));
			}
			else if (e.Value is LcdDisplayLightDuration)
			{
				m_device.BeginSetLcdDisplayLight(Convert.ToByte(e.Value));
			}
			else if (e.Value is ArtistView)
			{
				ChangeMenuSwitch(MenuSwitch.ArtistView.Id, e.Value.ToString());
			}
		}

		/// <summary>Undoes Start: the commands stop, waiting prompts are cancelled and the remote's pages are dropped.</summary>
		public void ShutDown()
		{
			MediaRemoteCommandManager commandManager = m_commandManager;
			if (commandManager == null)
			{
				return;
			}
			// Waited for outside the lock: the running command may need it to finish.
			commandManager.ShutDown();

			lock (m_syncRoot)
			{
				if (m_commandManager == null)
				{
					return;
				}

				UserPreferences.Changed -= new UserPreferencesEventHandler(OnUserPreferencesChanged);
				m_commandManager.Dispose();
				m_promptManager.ShutDown();
				m_actionHandler.Dispose();
				m_volume.Dispose();
				EventReceiver.Close(this);
				m_mainIndexTable.MemoryObject.Free();
				m_physicalMemory.InvalidateAllPages();
				if (m_physicalMemoryChecker != null)
				{
					m_physicalMemoryChecker.Dispose();
				}
				m_commandManager = null;
			}
		}

		/// <summary>The remote asks for a page that it does not hold: the memory manager loads it.</summary>
		private void OnPageFault(object sender, EventArgs args)
		{
			byte[] data = (byte[])(args as EventReceivedArgs).Packet;
			lock (m_syncRoot)
			{
				m_virtualMemory.ProcessPageFault((data[0] << 8) + data[1]);
			}
		}

		public void Dispose()
		{
			ShutDown();
		}

		#region IMediaRemoteDevice
		public IDataProvider GetDataProvider(string qualifiedName)
		{
			// The DJ list is the player's; the library's lists are the host's.
			return qualifiedName == m_djListDataProvider.QualifiedName ? m_djListDataProvider : m_streamPoint.GetDataProvider(qualifiedName);
		}

		/// <summary>The tracks of the player's DJ list, for the DJ list menu.</summary>
		private sealed class DJListDataProvider : IDataProvider
		{
			private IMediaPlayer m_mediaPlayer;

			public DJListDataProvider(IMediaPlayer mediaPlayer)
			{
				m_mediaPlayer = mediaPlayer;
			}

			public string QualifiedName
			{
				get { return "DJList"; }
			}

			public System.Collections.Generic.IList<MediaItem> GetMediaItems(MediaItem parent, Query query)
			{
				lock (m_mediaPlayer.SyncRoot)
				{
					return new System.Collections.Generic.List<MediaItem>(m_mediaPlayer.Tracks);
				}
			}
		}

		public IAtlantaMediaRemote AtlantaMediaRemote
		{
			get { return m_device; }
		}

		public MediaRemoteConfiguration Configuration
		{
			get { return m_configuration; }
		}

		public IVirtualMemoryManagement VirtualMemoryManager
		{
			get { return m_virtualMemory; }
		}

		public IPhysicalMemory PhysicalMemoryManager
		{
			get { return m_physicalMemory; }
		}

		public event PageFaultAlreadyProcessedDelegate PageFaultAlreadyProcessed;
		public event SelectedItemChangedDelegate SelectedItemChanged;
		public event PrefetchDelegate PrefetchStarted;
		public event PrefetchDelegate PrefetchDone;
		#endregion

		#region IMediaRemoteObjects
		public IIndexTable MainIndexTable
		{
			get { return m_mainIndexTable; }
		}

		public MemoryBuilderSet MemoryBuilders
		{
			get { return m_memoryBuilders; }
		}

		public ISharedBindingListSet SharedBindingLists
		{
			get { return m_sharedBindingLists; }
		}

		public Hashtable Dictionaries
		{
			get { return m_dictionaries; }
		}

		public IStencilList Stencils
		{
			get { return m_stencils; }
		}

		public ICharacterMapList CharacterMaps
		{
			get { return m_characterMaps; }
		}

		public IMenuSwitchList MenuSwitches
		{
			get { return m_menuSwitches; }
		}

		public IMenuBuildInfoCollection MenuBuildInfoCollection
		{
			get { return m_menuBuildInfoCollection; }
		}
		#endregion

		#region IVirtualMemoryControl
		/// <summary>
		/// Chooses the page that the user needs least: not the index table's, not one of the items
		/// shown in the current menu, of its ancestors or of the items around it, and of the
		/// highest priority value (the deepest menus). Null leaves the choice to the memory manager.
		/// </summary>
		public IMemoryPage GetPageToOverwrite()
		{
			Set neededPages = new Set();
			if (m_currentMenu != null)
			{
				// The items shown around the menu's selected item.
				neededPages.Add(m_pagePredictor.GetDescendantsMenuItemMemoryPages(m_currentMenu, 1));
			}
			IMenuItem menuItem = m_currentMenu as IMenuItem;
			if (menuItem != null)
			{
				neededPages.Add(m_pagePredictor.GetAncestorMenuMemoryPages(menuItem));
				neededPages.Add(m_pagePredictor.GetSiblingMenuItemMemoryPages(menuItem, PrefetchItemCount, PrefetchItemCount));
			}

			IMemoryPage pageToOverwrite = null;
			foreach (IMemoryPage page in m_physicalMemory.Pages)
			{
				if (page != null && page.VirtualBaseAddress != 0 && !neededPages.Contains(page) &&
					(pageToOverwrite == null || page.Priority > pageToOverwrite.Priority))
				{
					pageToOverwrite = page;
				}
			}
			return pageToOverwrite;
		}
		#endregion

		#region Host parts
		public object SyncRoot
		{
			get { return m_syncRoot; }
		}

		public ISoundController SoundController
		{
			get { return m_soundController; }
		}

		public AtlantaMediaRemoteVolume Volume
		{
			get { return m_volume; }
		}

		/// <summary>True while the menu the user is in is the DJ list or one of its items.</summary>
		public bool UserIsInDJList
		{
			get
			{
				IMenuItem menuItem = m_currentMenu as IMenuItem;
				return m_currentMenu != null && (m_currentMenu.Id == MenuBase.Ids.DJList || (menuItem != null && menuItem.Parent.Id == MenuBase.Ids.DJList));
			}
		}

		public Contrast ContrastGlobalParameter
		{
			get { return UserPreferences.Contrast; }
			set { UserPreferences.Contrast = value; }
		}
		#endregion

		#region Navigation
		/// <summary>Tells the remote to open a menu, and keeps it as the menu the user is in.</summary>
		public void Open(IMenuBase menu)
		{
			m_currentMenu = menu;
			EndFastTransition();
			if (menu is IMenuItem)
			{
				m_navigationManager.Add(new NavigationPoint(menu as IMenuItem, 0));
			}
			OpenItem(menu.MemoryObject.VirtualAddress);
		}

		/// <summary>
		/// The remote moved its selection: a fast wheel in a list with fast items makes the items
		/// ahead jump to the next fast item, until the wheel slows down or turns; the pages of the
		/// items around the selection are loaded before they are shown.
		/// </summary>
		internal void ChangeSelectedItem(IMenuItem menuItem, int wheelSpeed)
		{
			lock (m_syncRoot)
			{
				// The user is in the selected item's menu, on that item.
				m_currentMenu = menuItem.Parent;
				(m_currentMenu.MemoryObject as MemoryObjects.IMenuItemCollectionMemoryObject).SelectedChildItem = menuItem;
				m_navigationManager.Add(new NavigationPoint(menuItem, wheelSpeed));
				if (m_fastTransition != null && (!m_navigationManager.IsScrollingFast || m_navigationManager.DirectionIsTransversal ||
					m_fastTransition.ScrollingDirection != m_navigationManager.ScrollingDirection))
				{
					EndFastTransition();
				}
				if (m_fastTransition == null && m_navigationManager.IsScrollingFast &&
					menuItem.CollectionId == CollectionId.Normal && menuItem.Parent.FastItems.Count > 0)
				{
					m_fastTransition = new FastTransition(menuItem, m_navigationManager.ScrollingDirection);
					m_fastTransition.Transfer(m_device);
				}

				if (m_prefetchWindow == null || m_prefetchWindow.MenuItem.Parent != menuItem.Parent || m_prefetchWindow.MenuItem.CollectionId != menuItem.CollectionId)
				{
					m_prefetchWindow = new PrefetchWindow(menuItem);
					Prefetch(m_prefetchWindow);
				}
				else if (m_prefetchWindow.SlideDownNeeded(menuItem))
				{
					m_prefetchWindow.SlideDown();
					Prefetch(m_prefetchWindow);
				}
				else if (m_prefetchWindow.SlideUpNeeded(menuItem))
				{
					m_prefetchWindow.SlideUp();
					Prefetch(m_prefetchWindow);
				}

				if (SelectedItemChanged != null)
				{
					SelectedItemChanged(menuItem, wheelSpeed);
				}
			}
		}

		private void EndFastTransition()
		{
			if (m_fastTransition != null)
			{
				m_fastTransition.Restore(m_device);
				m_fastTransition = null;
			}
		}

		/// <summary>Loads into the remote the pages of the window's items that it does not hold.</summary>
		private void Prefetch(PrefetchWindow window)
		{
			if (PrefetchStarted != null)
			{
				PrefetchStarted(window.MenuItem, window.LowIndex, window.MediumIndex, window.HighIndex, window.LowThreshold, window.HighThreshold);
			}
			for (int index = window.LowIndex; index <= window.HighIndex; index++)
			{
				int virtualBaseAddress = window.MenuItem.Collection[index].MemoryObject.VirtualAddress >> 8;
				if (m_physicalMemory.FindPage(virtualBaseAddress) == null)
				{
					m_virtualMemory.ProcessPageFault(virtualBaseAddress);
				}
			}
			if (PrefetchDone != null)
			{
				PrefetchDone(window.MenuItem, window.LowIndex, window.MediumIndex, window.HighIndex, window.LowThreshold, window.HighThreshold);
			}
		}

		public void OpenItem(int virtualAddress)
		{
			lock (m_syncRoot)
			{
				// Once shut down the remote holds no page: a prompt that ends then opens nothing.
				if (m_commandManager != null)
				{
					m_device.BeginSendEvent(OpenMenuEventToken, new byte[] { (byte)(virtualAddress >> 16), (byte)(virtualAddress >> 8), (byte)virtualAddress });
				}
			}
		}

		/// <summary>Opens the first item of the current menu's first fast-scrolling group, or stays.</summary>
		public void OpenShortcut()
		{
			if (m_currentMenu != null && m_currentMenu.FastItems.Count > 0)
			{
				OpenItem(m_currentMenu.FastItems[0].MemoryObject.VirtualAddress);
			}
		}

		public void OpenFastItem()
		{
			OpenShortcut();
		}

		/// <summary>Opens the menu two levels above the current one, the root at the most.</summary>
		public void OpenGrandFather()
		{
			IMenuItem menuItem = m_currentMenu as IMenuItem;
			if (menuItem != null)
			{
				IMenuItem parent = menuItem.Parent as IMenuItem;
				Open(parent != null ? parent.Parent : menuItem.Parent);
			}
		}

		public void JumpToMenu(string menuId)
		{
			IMenuBuildInfo menuBuildInfo = m_menuBuildInfoCollection[menuId];
			if (menuBuildInfo != null)
			{
				Open(menuBuildInfo.Menu);
			}
		}

		/// <summary>Opens the menu above the current one; at the root nothing happens.</summary>
		public void GoBack()
		{
			IMenuItem menuItem = m_currentMenu as IMenuItem;
			if (menuItem != null)
			{
				Open(menuItem.Parent);
			}
		}

		/// <summary>Checks, in a settings menu, the item of the value the user's preferences hold.</summary>
		public void SetSettingCheckMark(string menuId)
		{
			object value = null;
			switch (menuId)
			{
				case MenuBase.Ids.ArtistView: value = UserPreferences.ArtistView; break;
				case MenuBase.Ids.ShuffleMode: value = m_mediaPlayer.ShuffleMaximizeArtistVariety ? "ArtistVariety" : "Random"; break;
				case MenuBase.Ids.KeypadBacklight: value = UserPreferences.KeypadBacklight; break;
				case MenuBase.Ids.LcdDisplayLightDuration: value = UserPreferences.LcdDisplayLightDuration; break;
				case MenuBase.Ids.Contrast: value = UserPreferences.Contrast; break;
				case "OpenTrackAction": value = UserPreferences.OpenTrackAction; break;
			}
			if (value != null)
			{
				UpdateMenuCheckMarks(menuId, value.ToString(), Constants.Icons.Lozenge);
			}
		}

		/// <summary>Checks the item of a menu whose id starts with the key, and unchecks the others.</summary>
		public void UpdateMenuCheckMarks(string menuId, string checkedKey, byte checkMark)
		{
			IMenuBuildInfo menuBuildInfo = m_menuBuildInfoCollection[menuId];
			if (menuBuildInfo == null)
			{
				return;
			}
			foreach (IMenuItem menuItem in menuBuildInfo.Menu.Items)
			{
				menuItem.Checked = menuItem.Id.StartsWith(checkedKey, StringComparison.Ordinal);
				menuItem.CheckMark = checkMark;
				menuItem.MemoryObject.MarkDirty();
			}
			m_physicalMemory.InvalidateDirtyPages();
		}

		/// <summary>Sets the branch of a menu switch; a built menu is built again with that branch's items.</summary>
		public void ChangeMenuSwitch(string switchId, string branchId)
		{
			lock (m_syncRoot)
			{
				MenuSwitch menuSwitch = m_menuSwitches.GetItem(switchId);
				if (menuSwitch == null)
				{
					m_menuSwitches.Add(new MenuSwitch(switchId, branchId));
					return;
				}
				if (menuSwitch.ActiveBranch == branchId)
				{
					return;
				}
				menuSwitch.ActiveBranch = branchId;

				IMenuBuildInfo menuBuildInfo = m_menuBuildInfoCollection[menuSwitch.ParentMenuId];
				if (menuBuildInfo != null && menuBuildInfo.Menu.ChildrenAreBuilt)
				{
					RebuildChildren(menuBuildInfo);
				}
			}
		}

		/// <summary>Builds a menu's items again from its node, and sends the changed pages.</summary>
		private void RebuildChildren(IMenuBuildInfo menuBuildInfo)
		{
			menuBuildInfo.Menu.DeleteAllChildMenuItems(this);
			(m_memoryBuilders[menuBuildInfo.Node] as MenuMemoryBuilder).BuildForward(menuBuildInfo.Menu, 1);
			m_physicalMemory.InvalidateDirtyPages();
		}

		/// <summary>Checks, in the Shuffle Mode menu, the item of the player's shuffle mode.</summary>
		public void ChangeShuffleMode(bool maximizeArtistVariety)
		{
			UpdateMenuCheckMarks(MenuBase.Ids.ShuffleMode, maximizeArtistVariety ? "ArtistVariety" : "Random", Constants.Icons.Lozenge);
		}
		#endregion

		#region Display
		public void ShowWaitingScreen()
		{
			m_device.BeginSendEvent(WaitingScreenEventToken, new byte[] { 1 });
		}

		public void HideWaitingScreen()
		{
			m_device.BeginSendEvent(WaitingScreenEventToken, new byte[] { 0 });
		}

		public void DisplayNowPlaying()
		{
			JumpToMenu("NowPlaying");
		}

		public void CloseNowPlaying()
		{
			GoBack();
		}

		public void UpdatePlayStatus(StreamingStatus status)
		{
			m_device.BeginSendEvent(PlayStatusEventToken, new byte[] { (byte)status });
		}

		public void UpdateStatusBarText(string text)
		{
			m_device.BeginSendEvent(StatusBarTextEventToken, System.Text.Encoding.Default.GetBytes(text));
		}

		public void UpdateStreamingProgress(TimeSpan position, TimeSpan duration)
		{
			int seconds = (int)position.TotalSeconds, total = (int)duration.TotalSeconds;
			m_device.BeginSendEvent(StreamingProgressEventToken, new byte[] { (byte)(seconds >> 8), (byte)seconds, (byte)(total >> 8), (byte)total });
		}

		/// <summary>Builds the DJ list menu again from the player's list.</summary>
		public void RefreshDJList(MusicTrackCollection tracks)
		{
			lock (m_syncRoot)
			{
				RebuildChildren(m_menuBuildInfoCollection[MenuBase.Ids.DJList]);
			}
		}

		public void AppendToDJList(MusicTrackCollection tracks)
		{
			RefreshDJList(tracks);
		}

		/// <summary>Marks, or unmarks, the DJ list item of a track position as the one playing.</summary>
		public void MarkTrackInDJList(int position, bool mark)
		{
			lock (m_syncRoot)
			{
				int index = 0;
				foreach (IMenuItem menuItem in m_menuBuildInfoCollection[MenuBase.Ids.DJList].Menu.Items)
				{
					if (menuItem.MediaItem is MusicTrack && index++ == position)
					{
						menuItem.Checked = mark;
						menuItem.CheckMark = Constants.Icons.Play;
						menuItem.MemoryObject.MarkDirty();
					}
				}
				m_physicalMemory.InvalidateDirtyPages();
			}
		}

		public void UpdateVolumeStatus(int level, bool mute)
		{
			m_device.BeginUpdateVolumeStatus(level, mute);
		}

		public void UpdateVolumeLevelStatus(int level)
		{
			m_device.BeginUpdateVolumeLevelStatus(level);
		}

		public void UpdateMuteStatus(bool mute)
		{
			m_device.BeginUpdateMuteStatus(mute);
		}
		#endregion

		#region Prompts
		internal IPromptBox CreateNotification(string title, string message, bool isInterruptible)
		{
			return CreatePromptBox(PromptType.NonBlocking, title, message, isInterruptible);
		}

		/// <summary>A prompt of the plug-in or the host; Show waits for the user's answer when it is blocking.</summary>
		internal IPromptBox CreatePromptBox(PromptType promptType, string title, string message, bool isInterruptible)
		{
			return new PromptBox(this, m_promptManager, promptType, PromptSubType.Normal, title, message, 0, isInterruptible, false);
		}

		/// <summary>
		/// Builds the prompt's menu from the Prompts node of its type, with its title and message,
		/// and opens it; the menu the user was in is kept to go back to.
		/// </summary>
		internal void CreateAndDisplayPrompt(IPrompt prompt)
		{
			lock (m_syncRoot)
			{
				PromptItem promptItem = new PromptItem(prompt);
				promptItem["Title"] = prompt.Title;
				promptItem["Message"] = prompt.Message;
				XmlNode promptNode = m_configuration.Prompts.SelectSingleNode(string.Format("RootMenu[@id='{0}']", prompt.Type));
				IRootMenu rootMenu = (m_memoryBuilders[promptNode] as MenuMemoryBuilder)
					.Build(promptNode, promptItem, 0, 1) as IRootMenu;
				prompt.RootMenus.Add(rootMenu);
				prompt.ParentMenu = m_currentMenu != null ? m_currentMenu : m_mainIndexTable.RootMenu;
				m_physicalMemory.InvalidateDirtyPages();
				OpenItem(rootMenu.MemoryObject.VirtualAddress);
			}
		}

		internal void RemovePromptFromMemory(IPrompt prompt)
		{
			lock (m_syncRoot)
			{
				foreach (IRootMenu rootMenu in prompt.RootMenus)
				{
					rootMenu.DeleteAllChildMenuItems(this);
					rootMenu.MemoryObject.Free();
				}
				prompt.RootMenus.Clear();
				m_physicalMemory.InvalidateDirtyPages();
			}
		}

		internal void NotifyNonBlockingPromptBoxAnsweredByTheUser(IPromptBox promptBox, PromptType promptType)
		{
			Log.Info(string.Format("{0} prompt answered by the user", promptType));
		}
		#endregion
	}
}

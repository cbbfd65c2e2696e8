/*
 * The plug-in's entry: the host creates it with the remote and the player's parts, then calls
 * Start and, at the end, ShutDown. It owns the memory image of the remote (built from Device.xml
 * by the memory builders), the paging, the command manager, the action handler, the prompts, the
 * volume mirroring and the navigation, and offers the calls the commands make on the remote.
 */
using System;
using System.Collections;

using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Commands;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;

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
		private IVirtualMemoryManagement m_virtualMemory;
		private AtlantaMediaRemoteVolume m_volume;
		#endregion

		public AtlantaMediaRemoteDevice(IStreamPoint streamPoint, IAtlantaMediaRemote device, MusicRepository musicRepository,
			IMediaPlayer mediaPlayer, ISoundController soundController)
		{
			m_streamPoint = streamPoint;
			m_device = device;
			m_musicRepository = musicRepository;
			m_mediaPlayer = mediaPlayer;
			m_soundController = soundController;
		}

		public void Start()
		{
		}

		public void ShutDown()
		{
		}

		public void Dispose()
		{
			ShutDown();
		}

		#region IMediaRemoteDevice
		public IDataProvider GetDataProvider(string qualifiedName)
		{
			return null;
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
		public IMemoryPage GetPageToOverwrite()
		{
			return null;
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

		public bool UserIsInDJList
		{
			get { return false; }
		}

		public Contrast ContrastGlobalParameter
		{
			get { return UserPreferences.Contrast; }
			set { UserPreferences.Contrast = value; }
		}
		#endregion

		#region Navigation
		public void Open(IMenuBase menu)
		{
		}

		public void OpenItem(int virtualAddress)
		{
		}

		public void OpenShortcut()
		{
		}

		public void OpenFastItem()
		{
		}

		public void OpenGrandFather()
		{
		}

		public void JumpToMenu(string menuId)
		{
		}

		public void GoBack()
		{
		}

		public void SetSettingCheckMark(string menuId)
		{
		}

		public void UpdateMenuCheckMarks(string menuId, string checkedKey, byte checkMark)
		{
		}

		public void ChangeMenuSwitch(string switchId, string branchId)
		{
		}

		public void ChangeShuffleMode(bool maximizeArtistVariety)
		{
		}
		#endregion

		#region Display
		public void ShowWaitingScreen()
		{
		}

		public void HideWaitingScreen()
		{
		}

		public void DisplayNowPlaying()
		{
		}

		public void CloseNowPlaying()
		{
		}

		public void UpdatePlayStatus(StreamingStatus status)
		{
		}

		public void UpdateStatusBarText(string text)
		{
		}

		public void UpdateStreamingProgress(TimeSpan position, TimeSpan duration)
		{
		}

		public void RefreshDJList(MusicTrackCollection tracks)
		{
		}

		public void AppendToDJList(MusicTrackCollection tracks)
		{
		}

		public void MarkTrackInDJList(int position, bool mark)
		{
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
			return null;
		}

		internal void CreateAndDisplayPrompt(IPrompt prompt)
		{
		}

		internal void RemovePromptFromMemory(IPrompt prompt)
		{
		}

		internal void NotifyNonBlockingPromptBoxAnsweredByTheUser(IPromptBox promptBox, PromptType promptType)
		{
		}
		#endregion
	}
}

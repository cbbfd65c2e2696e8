/*
 * Builds menu items that open a submenu. Each item becomes a SubmenuMenuItem whose memory is
 * reserved as soon as it is created, at the priority of its depth. RoomsSubmenuMemoryBuilder does
 * the same for the rooms menu, at the rooms' priority.
 */
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	internal class MenuItemCollectionMemoryBuilder : MenuMemoryBuilder
	{
		protected MenuItemCollectionMemoryBuilder()
		{
		}

		public MenuItemCollectionMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
			: base(mediaRemote, mediaRemoteObjects)
		{
		}

		protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
		{
			ISubmenuMenuItem submenuMenuItem = new SubmenuMenuItem(components);
			submenuMenuItem.MemoryObject.Reserve(m_mediaRemoteDevice.VirtualMemoryManager, menuDepth);
			return submenuMenuItem;
		}
	}

	internal sealed class RoomsSubmenuMemoryBuilder : MenuItemCollectionMemoryBuilder
	{
		public RoomsSubmenuMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
			: base(mediaRemote, mediaRemoteObjects)
		{
		}

		protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
		{
			ISubmenuMenuItem submenuMenuItem = new SubmenuMenuItem(components);
			submenuMenuItem.MemoryObject.Reserve(m_mediaRemoteDevice.VirtualMemoryManager, menuDepth + Constants.MenuPriorityOffset.Rooms);
			return submenuMenuItem;
		}
	}
}

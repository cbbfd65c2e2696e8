/*
 * Leaf menu builder whose items are created from their components and immediately given device
 * memory in the virtual memory manager. The reservation uses a priority derived from the menu
 * depth.
 */
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Vmm;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	internal sealed class PromptLeafMenuItemMemoryBuilder : LeafMenuItemMemoryBuilder
	{
		private PromptLeafMenuItemMemoryBuilder()
		{
		}

		public PromptLeafMenuItemMemoryBuilder( IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects )
			: base( mediaRemote, mediaRemoteObjects )
		{
		}

        override protected IMenuBase CreateItem( MenuComponents components, int menuDepth )
        {
            ILeafMenuItem leafMenuItem = new LeafMenuItem( components );
            // The priority is the menu depth plus 30; for example, an item at depth 2 is reserved
            // with priority 32.
            leafMenuItem.MemoryObject.Reserve( m_mediaRemoteDevice.VirtualMemoryManager, menuDepth + Constants.MenuPriorityOffset.Prompt );

            return leafMenuItem;
        }
	}
}

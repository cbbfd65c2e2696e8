/*
 * Builds leaf menu entries for the play-queue list as plain LeafMenuItems. Each item's memory
 * object is reserved in the device's virtual memory manager with menuDepth + 10, and no check mark
 * is applied.
 */
using System.Runtime.CompilerServices;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    internal sealed class DJListLeafMenuItemMemoryBuilder : LeafMenuItemMemoryBuilder
    {
        private DJListLeafMenuItemMemoryBuilder() { }

        public DJListLeafMenuItemMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
            : base(mediaRemote, mediaRemoteObjects)
        {
        }

        protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
        {
            ILeafMenuItem itemDescriptor = new LeafMenuItem(components);
            itemDescriptor.MemoryObject.Reserve(m_mediaRemoteDevice.VirtualMemoryManager, menuDepth + Constants.MenuPriorityOffset.DJList);
            return itemDescriptor;
        }
    }
}

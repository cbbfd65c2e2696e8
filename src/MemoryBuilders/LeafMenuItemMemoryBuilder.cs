/*
 * Memory builder for plain leaf menu items. It wraps the given components in a LeafMenuItem, then
 * calls Reserve on that item's memory object with the device's virtual memory manager and the menu
 * depth, and only then returns the item.
 */
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MediaComparers;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    internal class LeafMenuItemMemoryBuilder : MenuMemoryBuilder
    {
        protected LeafMenuItemMemoryBuilder()
        {
        }

        public LeafMenuItemMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects) : base(mediaRemote, mediaRemoteObjects)
        {
        }

        protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
        {
            ILeafMenuItem item = new LeafMenuItem(components);
            item.MemoryObject.Reserve(m_mediaRemoteDevice.VirtualMemoryManager, menuDepth);
            return item;
        }
    }
}

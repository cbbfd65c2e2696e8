/*
 * Builds DJ list submenus. Each item becomes a SubmenuMenuItem whose memory is reserved as soon as
 * it is created.
 */
using Calbelia.StreamPoint.Vmm;
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

using TraceEventType = System.Diagnostics.TraceEventType;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    internal sealed class DJListSubmenuMemoryBuilder : MenuItemCollectionMemoryBuilder
    {
        private DJListSubmenuMemoryBuilder()
        {
        }

        public DJListSubmenuMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
            : base(mediaRemote, mediaRemoteObjects)
        {
        }

        protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
        {
            ISubmenuMenuItem submenuMenuItem = new SubmenuMenuItem(components);
            // The reservation priority is menuDepth + 10; for example, depth 3 gives 13, compared
            // with depth + 30 for prompt root menus.
            submenuMenuItem.MemoryObject.Reserve(m_mediaRemoteDevice.VirtualMemoryManager, menuDepth + Constants.MenuPriorityOffset.DJList);
            return submenuMenuItem;
        }
    }
}

/*
 * Builds the leaf menu entries for rooms. Each entry is first built as a normal leaf item. It is
 * then shown checked with a lozenge mark when its source item's "Enabled" value equals the string
 * "True", which is what true.ToString() returns. Its memory object is reserved in the device's
 * virtual memory manager.
 */
using System.Runtime.CompilerServices;
using System.Xml;
using Calbelia.Xml;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.SortAndFilter;
using Calbelia.StreamPoint.Media.DataProviders;
using Calbelia.StreamPoint.Network.Client;
using Calbelia.StreamPoint.DeviceEngine;
using Calbelia.StreamPoint.DeviceEngine.Client;
using Calbelia.StreamPoint.BMPServer;
using Calbelia.Win32;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    internal sealed class RoomLeafMenuItemMemoryBuilder : LeafMenuItemMemoryBuilder
    {
        private RoomLeafMenuItemMemoryBuilder() { }

        public RoomLeafMenuItemMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
            : base(mediaRemote, mediaRemoteObjects)
        {
        }

        protected override IMenuBase DoBuildItem(XmlNode menuNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable, bool buildStaticOnly)
        {
            IMenuBase menuItem = base.DoBuildItem(menuNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable, buildStaticOnly) as IMenuItem;
            menuItem.Checked = (sourceItem["Enabled"] == true.ToString());
            menuItem.CheckMark = Constants.Icons.Lozenge;
            return menuItem;
        }

        /// <summary>
        /// Same as the play-queue leaf builder, except the reservation passes menuDepth + 20
        /// instead of menuDepth + 10.
        /// </summary>
        protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
        {
            ILeafMenuItem itemDescriptor = new LeafMenuItem(components);
            itemDescriptor.MemoryObject.Reserve(m_mediaRemoteDevice.VirtualMemoryManager, menuDepth + Constants.MenuPriorityOffset.Rooms);
            return itemDescriptor;
        }
    }
}

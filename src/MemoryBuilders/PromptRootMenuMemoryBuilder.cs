/*
 * Builds root menus for prompts. Each item becomes a RootMenu whose memory is reserved as soon as
 * it is created.
 */
using Calbelia.StreamPoint.Vmm;
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

using TraceEventType = System.Diagnostics.TraceEventType;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    internal sealed class PromptRootMenuMemoryBuilder : RootMenuMemoryBuilder
    {
        private PromptRootMenuMemoryBuilder()
        {
        }

        public PromptRootMenuMemoryBuilder(
		    IMediaRemoteDevice mediaRemote, 
		    IMediaRemoteObjects mediaRemoteObjects)
            : base(mediaRemote, mediaRemoteObjects)
        {
        }

        protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
        {
            IRootMenu rootMenu = new RootMenu(components);
            // The reservation priority is menuDepth + 30; for example, depth 2 gives 32.
            rootMenu.MemoryObject.Reserve(m_mediaRemoteDevice.VirtualMemoryManager, menuDepth + Constants.MenuPriorityOffset.Prompt);
            return rootMenu;
        }
    }
}

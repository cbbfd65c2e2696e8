/*
 * Memory builder that turns menu components into a root menu and reserves its memory object with
 * the device's virtual memory manager.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
  using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

  internal class RootMenuMemoryBuilder : MenuMemoryBuilder
  {
    protected RootMenuMemoryBuilder()
      : base()
    {
    }

    public RootMenuMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
      : base(mediaRemote, mediaRemoteObjects)
    {
    }

    protected override IMenuBase CreateItem(MenuComponents components, int menuDepth)
    {
      IRootMenu rootMenu = new RootMenu(components);
      // Space is reserved before the menu is returned, at the menu depth the caller passes in.
      rootMenu.MemoryObject.Reserve(
        m_mediaRemoteDevice.VirtualMemoryManager, menuDepth);

      return rootMenu;
    }

  }
}

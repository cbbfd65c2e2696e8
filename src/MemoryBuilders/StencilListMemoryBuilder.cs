/*
 * Builds a stencil list from a specification node by running the registered stencil builder on
 * each Stencil child element, in document order.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
  using System.Xml;
  internal sealed class StencilListMemoryBuilder : MemoryBuilder
  {
    private StencilListMemoryBuilder()
      : base()
    {
    }

    public StencilListMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
      : base(mediaRemote, mediaRemoteObjects)
    {
    }

    public override object Build(XmlNode specificationNode)
    {
      IStencilList stencilList = new StencilList();
      IMemoryBuilder memoryBuilder = this.MemoryBuilders[typeof(StencilMemoryBuilder)];

      foreach (XmlNode node in specificationNode.SelectNodes("Stencil"))
      {
        // A result that isn't an IStencil is added as null; a node with no Stencil children yields
        // an empty list.
        IStencil stencil = memoryBuilder.Build(node) as IStencil;
        stencilList.Add(stencil);
      }

      return stencilList;
    }
  }
}

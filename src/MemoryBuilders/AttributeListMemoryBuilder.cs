/*
 * Builds an attribute list from the Attribute child elements of a specification node. Each element
 * goes to the registered attribute builder along with an optional source media item.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
  using System.Xml;
  internal sealed class AttributeListMemoryBuilder : MemoryBuilder, IMediaItemMemoryBuilder
  {
    private AttributeListMemoryBuilder()
      : base()
    {
    }

    public AttributeListMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
      : base(mediaRemote, mediaRemoteObjects)
    {
    }

    #region IMediaItemMemoryBuilder Members

    public object Build(XmlNode specificationNode, MediaItem sourceItem)
    {
      IAttributeList attributeList = new AttributeList();
      // The attribute builder is used through IMediaItemMemoryBuilder so that the source item can
      // be passed along.
      IMediaItemMemoryBuilder memoryBuilder = this.MemoryBuilders[typeof(AttributeMemoryBuilder)] as IMediaItemMemoryBuilder;

      foreach (XmlNode node in specificationNode.SelectNodes("Attribute"))
      {
        IAttribute attribute = memoryBuilder.Build(node, sourceItem) as IAttribute;
        attributeList.Add(attribute);
      }

      return attributeList;
    }

    public override object Build(XmlNode specificationNode)
    {
      // Without a media item, every attribute is built with a null source.
      return Build(specificationNode, null);
    }

    #endregion
  }
}

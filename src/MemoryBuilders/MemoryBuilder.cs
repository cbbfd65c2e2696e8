/*
 * Base of the memory builders: each turns one kind of node of the device specification into the
 * object the remote's memory image is made of. A builder reaches the device, the objects built so
 * far and, through MemoryBuilders, the other builders. ResolveSingleNode gives the text of a node:
 * a text node's value, a Resource child's string from the plug-in's resources, a Text child's
 * inner text, and for any other node the texts of its children one after the other.
 */
using System.Xml;
using Calbelia.Xml;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	internal abstract class MemoryBuilder : IMemoryBuilder
	{
		protected IMediaRemoteDevice m_mediaRemoteDevice;
		protected IMediaRemoteObjects m_mediaRemoteObjects;

		protected MemoryBuilder()
		{
		}

		protected MemoryBuilder(IMediaRemoteDevice mediaRemoteDevice, IMediaRemoteObjects mediaRemoteObjects)
		{
			m_mediaRemoteDevice = mediaRemoteDevice;
			m_mediaRemoteObjects = mediaRemoteObjects;
		}

		protected MemoryBuilderSet MemoryBuilders
		{
			get { return m_mediaRemoteObjects.MemoryBuilders; }
		}

		public abstract object Build(XmlNode specificationNode);

		protected virtual string ResolveSingleNode(XmlNode node, MediaItem sourceItem)
		{
			switch (node.Name)
			{
				case Constants.Xml.InnerText:
					return node.Value;
				case Constants.Xml.Elements.Resource:
					return Resources.Manager.GetString(new XmlNodeHandle(node.Attributes[Constants.Xml.Attributes.Reference]).GetString());
				case Constants.Xml.Elements.Text:
					return node.InnerText;
				default:
					string value = string.Empty;
					foreach (XmlNode child in node.ChildNodes)
					{
						value += ResolveSingleNode(child, sourceItem);
					}
					return value;
			}
		}
	}
}

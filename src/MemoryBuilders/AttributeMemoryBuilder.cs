/*
 * Builds an Attribute from an XML specification node. The node's 'ref' attribute names an entry in
 * the "Attributes" byte-array dictionary, and the first byte of that entry becomes the key. The
 * value is built by concatenating the resolved child nodes in document order. Property children
 * read the named property of the source item, and every other child goes to the base resolution.
 * The one-argument Build passes a null source item.
 */
using System;
using System.Xml;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Vmm;
using Calbelia.Xml;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	/// <summary>
	/// Builder for <see cref="IAttribute"/> objects.
	/// </summary>
	internal sealed class AttributeMemoryBuilder : MemoryBuilder, IMediaItemMemoryBuilder
	{
		private AttributeMemoryBuilder()
		{
		}

		public AttributeMemoryBuilder( IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects )
			: base( mediaRemote, mediaRemoteObjects )
		{
		}

		/// <summary>
		/// Creates an <see cref="IAttribute"/> object for from its specification node.
		/// </summary>
		/// <param name="specificationNode">Specification node containing 'ref' attribute that references key byte array in the  
		/// <see cref="IByteArrayCollection"/> to be used for <see cref="IAttribute.Key"/>property.
		/// </param>
		/// <param name="sourceItem">This argument has no meaning for Atlanta. It should be <c>null</c></param>
		/// <returns>Built attribute.</returns>
		public object Build( XmlNode specificationNode, MediaItem sourceItem )
		{
			INameByteArrayCollection keysDictionary = m_mediaRemoteObjects.Dictionaries["Attributes"] as INameByteArrayCollection;

			string keyRef = new XmlNodeHandle(specificationNode.Attributes["ref"]).GetString();
			// Only element 0 of the named byte array is used as the key, and an entry with an
			// empty array cannot supply one.
			byte key = keysDictionary[keyRef][0];

			string resolvedValue = ResolveSingleNode( specificationNode, sourceItem );
			return new Attribute( key, resolvedValue );
		}

		public override object Build( XmlNode specificationNode )
		{
			return Build( specificationNode, null );
		}

		protected override string ResolveSingleNode( XmlNode specificationNode, MediaItem sourceItem )
		{
			// Children add their text in order with no separator; for example, Property children
			// for "Album" then "Year" produce the album value immediately followed by the year
			// value.
			string value = string.Empty;
			foreach ( XmlNode node in specificationNode.ChildNodes )
			{
				switch ( node.Name )
				{
					case "Property":
						string name = new XmlNodeHandle(node.Attributes["ref"]).GetString();
						// A Property child needs a non-null sourceItem; when Build is called
						// without one, indexing null throws.
						value += sourceItem[name];
						break;
					default:
						value += base.ResolveSingleNode( node, sourceItem );
						break;
				}
			}
			return value;
		}
	}
}

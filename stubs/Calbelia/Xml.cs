// Stand-in for the maker's Calbelia.Xml library: typed reads of an XML node's text.
using System.Globalization;
using System.Xml;

namespace Calbelia.Xml
{
	/// <summary>Reads the text of a node that may be missing (null).</summary>
	public class XmlNodeHandle
	{
		private readonly XmlNode m_node;

		public XmlNodeHandle(XmlNode node) { m_node = node; }

		/// <summary>The node's text (an attribute's value, an element's inner text), or an empty string when there is no node.</summary>
		public string GetString()
		{
			return m_node == null ? string.Empty : m_node is XmlAttribute ? m_node.Value : m_node.InnerText;
		}

		/// <summary>The node's text as an integer, or the default when there is no node.</summary>
		public int GetInteger(int defaultValue)
		{
			return m_node == null ? defaultValue : int.Parse(GetString().Trim(), CultureInfo.InvariantCulture);
		}
	}
}

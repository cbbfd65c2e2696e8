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

		/// <summary>The node's text (an attribute's value, an element's inner text), or null when there is no node.</summary>
		public string GetString()
		{
			return m_node == null ? null : m_node is XmlAttribute ? m_node.Value : m_node.InnerText;
		}

		/// <summary>The node's text as an integer, or the default when there is no node.</summary>
		public int GetInteger(int defaultValue)
		{
			string text = GetString();
			return text == null ? defaultValue : int.Parse(text.Trim(), CultureInfo.InvariantCulture);
		}
	}
}

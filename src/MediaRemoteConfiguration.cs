/*
 * Loads the device's XML specification, either from the document held in Resources or from a file
 * path. It caches the six section nodes under the Root element so callers can reach them without
 * repeating XPath queries. Both constructors set m_xmlDocument first and then call Initialize,
 * which depends on it. Root returns the whole document, not the Root element.
 */
using System.IO;
using System.Xml;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Defines a navigator configuration
	/// </summary>
	public sealed class MediaRemoteConfiguration
	{
		#region Private variables
		/// <summary>
		/// Reference on the root node of the opened xml document
		/// </summary>
		XmlDocument m_xmlDocument;
		/// <summary>
		/// Each section field is null when its child element is missing, because SelectSingleNode
		/// returns null in that case.
		/// </summary>
		XmlNode m_rootMenu;
		XmlNode m_stencils;
		XmlNode m_bindingLists;
		XmlNode m_dictionaries;
		XmlNode m_characterMaps;
        XmlNode m_prompts;
		#endregion

		#region Public constructors
		/// <summary>
		/// Constructor when the navigator will be configured by the main xml specification
		/// </summary>
		public MediaRemoteConfiguration()
		{
			// No file is read on this path; the sections come from the document returned by
			// Resources.DeviceDocument.
			m_xmlDocument = Resources.DeviceDocument;			
			Initialize();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="path">Path on the configuration file</param>
		public MediaRemoteConfiguration(string path)
		{
			m_xmlDocument = new XmlDocument();
			// Load throws for a missing file or malformed XML, before Initialize runs.
			m_xmlDocument.Load(path);
			Initialize();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Initializes this class
		/// </summary>
		private void Initialize()
		{
			// The query searches only for a top-level element named exactly "Root". If it is
			// absent, root is null and the next line throws NullReferenceException.
			XmlNode root = m_xmlDocument.SelectSingleNode("Root");
			m_rootMenu = root.SelectSingleNode("RootMenu");
			m_stencils = root.SelectSingleNode("Stencils");
			m_bindingLists = root.SelectSingleNode("BindingLists");
			m_dictionaries = root.SelectSingleNode("Dictionaries");
			m_characterMaps = root.SelectSingleNode("CharacterMaps");
			m_prompts = root.SelectSingleNode("Prompts");
		}
		#endregion

		#region Properties
		/// <summary>
		/// Root node of the navigator configuration
		/// </summary>
		public XmlNode Root
		{
			// Returns the XmlDocument itself. Callers that query "Root" from here find the top
			// element.
			get{return m_xmlDocument;}
		}

		/// <summary>
		/// Root menu node of the navigator configuration
		/// </summary>
		public XmlNode RootMenu
		{
			get{return m_rootMenu;}
		}
		
		/// <summary>
		/// Stencils node of the navigator configuration
		/// </summary>
		public XmlNode Stencils
		{
			get{return m_stencils;}
		}

		/// <summary>
		/// Binding lists node of the navigator configuration
		/// </summary>
		public XmlNode BindingLists
		{
			get{return m_bindingLists;}
		}
		
		/// <summary>
		/// Dictionaries node of the navigator configuration
		/// </summary>
		public XmlNode Dictionaries
		{
			get{return m_dictionaries;}
		}
		
		/// <summary>
		/// Character maps node of the navigator configuration
		/// </summary>
		public XmlNode CharacterMaps
		{
			get{return m_characterMaps;}
		}

        /// <summary>
        /// Prompts node of the navigator configuration
        /// </summary>
        public XmlNode Prompts
        {
            get { return m_prompts; }
        }
		#endregion
	}
}

/*
 * Bundles the inputs one menu item is built from into a single value: its XML node, character map,
 * attribute and binding lists, stencil, id, include, source media item, query and checkable flag.
 * Menu memory builders receive it in CreateItem and pass it on to the item they construct. Id,
 * Include, CharacterMap, Stencil and Checkable are fixed at construction, while the node, lists,
 * media item and query can be replaced later.
 */
using System.Xml;

using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.Attributes;
using Calbelia.StreamPoint.TemplateEngine;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	public struct MenuComponents
	{
		private XmlNode m_node;
		private IAttributeList m_attributes;
		private IBindingList m_bindings;
		private ICharacterMapResource m_characterMap;
		private IStencil m_stencil;
		private string m_id;
		private string m_include;
		private MediaItem m_mediaItem;
		private Query m_query;
		private bool m_checkable;
		/// <summary>
		/// A struct constructor must assign every field, so all ten arguments are stored; menuId
		/// backs Id and sourceItem backs MediaItem.
		/// </summary>
		public MenuComponents(XmlNode node, ICharacterMapResource characterMap, IAttributeList attributes, IBindingList bindings, IStencil stencil, string menuId, string include, MediaItem sourceItem, Query query, bool checkable)
		{
			m_node = node;
			m_characterMap = characterMap;
			m_attributes = attributes;
			m_bindings = bindings;
			m_stencil = stencil;
            m_id = menuId;
            m_include = include;
			m_mediaItem = sourceItem;
			m_query = query;
			m_checkable = checkable;
		}

        public string Id
        {
            get { return m_id; }
        }
        
        public string Include
        {
            get { return m_include; }
        }

        public ICharacterMapResource CharacterMap
		{
			get { return m_characterMap; }
		}

		public IStencil Stencil
		{
			get { return m_stencil; }
		}

		public bool Checkable
		{
			get { return m_checkable; }
		}

		/// <summary>
		/// Because MenuComponents is a struct, a setter changes only the copy it runs on, and a
		/// copy already handed to an item keeps its old values.
		/// </summary>
		public XmlNode Node
		{
			get { return m_node; }
			set { m_node = value; }  
		}

		public IAttributeList Attributes
		{
			get { return m_attributes; }
            set { m_attributes = value; }
        }

        public IBindingList Bindings
		{
			get { return m_bindings; }  
            set { m_bindings = value; }
        }

		public MediaItem MediaItem
		{
			get { return m_mediaItem; }
			set { m_mediaItem = value; }
		}

		public Query Query
		{
			get { return m_query; }
			set { m_query = value; }
		}
	}
}

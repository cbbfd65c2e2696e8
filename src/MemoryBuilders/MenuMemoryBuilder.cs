/*
 * Base of the builders of menus and menu items. A menu node gives its id, character map,
 * attribute list (its title first), binding list, stencil and query; CreateItem of the builder
 * that the node names turns them into the menu, which is recorded by id. Its MenuItem children are
 * then built as many levels down as asked, each by its own builder. A child holding a Source is a
 * template: it is built once for each media item that the named data provider gives for the
 * menu's own media item, sorted as the Source says; its Query, if any, keeps the tracks whose
 * named properties equal the media item's. Templates are skipped when only static items are built.
 */
using System;
using System.Xml;
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	internal abstract class MenuMemoryBuilder : MemoryBuilder, IMenuMemoryBuilder
	{
		protected MenuMemoryBuilder()
		{
		}

		protected MenuMemoryBuilder(IMediaRemoteDevice mediaRemoteDevice, IMediaRemoteObjects mediaRemoteObjects)
			: base(mediaRemoteDevice, mediaRemoteObjects)
		{
		}

		public override object Build(XmlNode specificationNode)
		{
			return Build(specificationNode, 0, new XmlNodeHandle(specificationNode.Attributes[Constants.Xml.Attributes.BuildDepth]).GetInteger(1));
		}

		public object Build(XmlNode specificationNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable, bool buildStaticOnly)
		{
			return DoBuildItem(specificationNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable, buildStaticOnly);
		}

		public object Build(XmlNode specificationNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			return Build(specificationNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable, false);
		}

		public object Build(XmlNode specificationNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild)
		{
			return Build(specificationNode, sourceItem, menuDepth, nbMenuLevelsToBuild, false, false);
		}

		public object Build(XmlNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable, bool buildStaticOnly)
		{
			return Build(specificationNode, null, menuDepth, nbMenuLevelsToBuild, cancelable, buildStaticOnly);
		}

		public object Build(XmlNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			return Build(specificationNode, null, menuDepth, nbMenuLevelsToBuild, cancelable, false);
		}

		public object Build(XmlNode specificationNode, int menuDepth, int nbMenuLevelsToBuild)
		{
			return Build(specificationNode, null, menuDepth, nbMenuLevelsToBuild, false, false);
		}

		/// <summary>
		/// Builds the children of a menu already built, with all their items, the given number of
		/// levels down.
		/// </summary>
		public void BuildForward(IMenuBase menu, int nbMenuLevelsToBuild)
		{
			BuildChildren(menu, menu.Level, nbMenuLevelsToBuild, true, false);
		}

		protected abstract IMenuBase CreateItem(MenuComponents components, int menuDepth);

		protected virtual IMenuBase DoBuildItem(XmlNode menuNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable, bool buildStaticOnly)
		{
			string id = new XmlNodeHandle(menuNode.Attributes[Constants.Xml.Attributes.Identifier]).GetString();
			string characterMapId = new XmlNodeHandle(menuNode.Attributes[Constants.Xml.Attributes.CharacterMap]).GetString();

			IAttributeList attributes = (MemoryBuilders[typeof(AttributeListMemoryBuilder)] as IMediaItemMemoryBuilder).Build(
				menuNode.SelectSingleNode(Constants.Xml.Elements.AttributeList), sourceItem) as IAttributeList;

			XmlNode bindingListNode = menuNode.SelectSingleNode(Constants.Xml.Elements.BindingList);
			IBindingList bindings = bindingListNode == null ? null :
				MemoryBuilders[typeof(BindingListMemoryBuilder)].Build(bindingListNode) as IBindingList;

			XmlNode stencilNode = menuNode.SelectSingleNode(Constants.Xml.Elements.Stencil);
			IStencil stencil = stencilNode == null ? null :
				m_mediaRemoteObjects.Stencils[new XmlNodeHandle(stencilNode.Attributes[Constants.Xml.Attributes.Reference]).GetString()];

			MenuComponents components = new MenuComponents(menuNode,
				characterMapId.Length == 0 ? null : m_mediaRemoteObjects.CharacterMaps[characterMapId],
				attributes, bindings, stencil, id,
				new XmlNodeHandle(menuNode.Attributes[Constants.Xml.Attributes.Include]).GetString(),
				sourceItem, BuildQuery(menuNode.SelectSingleNode(Constants.Xml.Elements.Query), sourceItem),
				new XmlNodeHandle(menuNode.Attributes[Constants.Xml.Attributes.Checkable]).GetString() == "true");

			IMenuBase menu = CreateItem(components, menuDepth);

			string switchBranch = new XmlNodeHandle(menuNode.Attributes[Constants.Xml.Attributes.SwitchBranch]).GetString();
			if (switchBranch.Length > 0)
			{
				menu.SwitchGroupBranch = switchBranch;
			}

			if (id.Length > 0)
			{
				m_mediaRemoteObjects.MenuBuildInfoCollection[id] = new MenuBuildInfo(id, menu, menuNode);
			}

			if (nbMenuLevelsToBuild > 0)
			{
				BuildChildren(menu, menuDepth, nbMenuLevelsToBuild, cancelable, buildStaticOnly);
			}

			return menu;
		}

		private void BuildChildren(IMenuBase menu, int menuDepth, int nbMenuLevelsToBuild, bool cancelable, bool buildStaticOnly)
		{
			// A switch of the menu starts on the branch marked current; only its active branch's items are built.
			string branch;
			foreach (XmlNode childNode in menu.Node.SelectNodes(Constants.Xml.XPath.Children))
			{
				string switchKey = SwitchKey(menu, childNode, out branch);
				if (switchKey != null && new XmlNodeHandle(childNode.Attributes[Constants.Xml.Attributes.Current]).GetString() == "true" &&
					!m_mediaRemoteObjects.MenuSwitches.Contains(switchKey))
				{
					m_mediaRemoteObjects.MenuSwitches.Add(new MenuSwitch(switchKey, branch));
				}
			}

			foreach (XmlNode childNode in menu.Node.SelectNodes(Constants.Xml.XPath.Children))
			{
				string switchKey = SwitchKey(menu, childNode, out branch);
				MenuSwitch menuSwitch = switchKey == null ? null : m_mediaRemoteObjects.MenuSwitches.GetItem(switchKey);
				if (menuSwitch != null && menuSwitch.ActiveBranch != branch)
				{
					continue;
				}

				MenuMemoryBuilder builder = MemoryBuilders[childNode] as MenuMemoryBuilder;
				XmlNode sourceNode = childNode.SelectSingleNode(Constants.Xml.Elements.Source);

				if (sourceNode == null)
				{
					menu.Items.Add(builder.DoBuildItem(childNode, menu.MediaItem, menuDepth + 1, nbMenuLevelsToBuild - 1, true, buildStaticOnly) as IMenuItem);
				}
				else if (!buildStaticOnly)
				{
					IDataProvider dataProvider = m_mediaRemoteDevice.GetDataProvider(
						new XmlNodeHandle(sourceNode.Attributes[Constants.Xml.Attributes.DataProvider]).GetString());

					if (dataProvider != null)
					{
						Query sort = new Query();
						sort.Sort = new XmlNodeHandle(sourceNode.SelectSingleNode(Constants.Xml.Elements.Sort)).GetString();

						int firstPosition = menu.Items.Count;
						System.Collections.Generic.List<MediaItem> mediaItems = Query.Sorted(dataProvider.GetMediaItems(menu.MediaItem, menu.Query), sort);
						foreach (MediaItem mediaItem in mediaItems)
						{
							menu.Items.Add(builder.DoBuildItem(childNode, mediaItem, menuDepth + 1, nbMenuLevelsToBuild - 1, true, buildStaticOnly) as IMenuItem);
						}

						if (mediaItems.Count >= Configuration.MinItemCountForFastMenu)
						{
							BuildFastItems(menu, childNode, builder, mediaItems, firstPosition, menuDepth, buildStaticOnly);
						}
					}
				}
			}

			menu.ChildrenAreBuilt = true;
		}

		/// <summary>
		/// The key of the menu's switch that a child node's switchBranch ("group.branch") names, and
		/// its branch; null when it names none.
		/// </summary>
		private static string SwitchKey(IMenuBase menu, XmlNode childNode, out string branch)
		{
			string[] groupBranch = new XmlNodeHandle(childNode.Attributes[Constants.Xml.Attributes.SwitchBranch]).GetString().Split('.');
			branch = groupBranch.Length == 2 ? groupBranch[1] : null;
			return branch == null ? null : MenuSwitch.BuildKey(menu.Id, groupBranch[0]);
		}

		/// <summary>
		/// A long list gets fast items: a copy of the first item of each group whose names start
		/// with the same characters, standing at that item's position, for fast scrolling to land on.
		/// </summary>
		private static void BuildFastItems(IMenuBase menu, XmlNode childNode, MenuMemoryBuilder builder, System.Collections.Generic.List<MediaItem> mediaItems, int firstPosition, int menuDepth, bool buildStaticOnly)
		{
			string previousKey = null;
			for (int i = 0; i < mediaItems.Count; i++)
			{
				string name = mediaItems[i][MediaItem.NameProperty] ?? String.Empty;
				string key = name.Substring(0, Math.Min(Configuration.FastItemCharactersCount, name.Length)).ToUpperInvariant();
				if (key != previousKey)
				{
					IMenuItem fastItem = builder.DoBuildItem(childNode, mediaItems[i], menuDepth + 1, 0, true, buildStaticOnly) as IMenuItem;
					fastItem.ItemPosition = firstPosition + i;
					menu.FastItems.Add(fastItem);
					previousKey = key;
				}
			}
		}

		/// <summary>
		/// The query of a Query node: each Property child keeps the tracks whose property equals
		/// the source item's; a Sort child orders them.
		/// </summary>
		private static Query BuildQuery(XmlNode queryNode, MediaItem sourceItem)
		{
			if (queryNode == null)
			{
				return null;
			}

			XmlNode propertyNode = queryNode.SelectSingleNode(Constants.Xml.Elements.Property);
			string property = new XmlNodeHandle(propertyNode == null ? null : propertyNode.Attributes[Constants.Xml.Attributes.Reference]).GetString();
			Query query = (property.Length == 0 || sourceItem == null) ? new Query() : new Query(property, sourceItem[property]);
			query.Sort = new XmlNodeHandle(queryNode.SelectSingleNode(Constants.Xml.Elements.Sort)).GetString();
			return query;
		}

		private sealed class MenuBuildInfo : IMenuBuildInfo
		{
			private string m_id;
			private IMenuBase m_menu;
			private XmlNode m_node;

			public MenuBuildInfo(string id, IMenuBase menu, XmlNode node)
			{
				m_id = id;
				m_menu = menu;
				m_node = node;
			}

			public string Id
			{
				get { return m_id; }
			}

			public IMenuBase Menu
			{
				get { return m_menu; }
			}

			public XmlNode Node
			{
				get { return m_node; }
			}
		}
	}
}

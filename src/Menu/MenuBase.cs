/*
 * Holds the model side of a menu. This covers the components copied from MenuComponents at
 * construction, the lazily created Items and FastItems collections, switch group and branch, check
 * state and the memory object that maps the menu into virtual memory. Subclasses supply Root,
 * Level and IsAncestorOf. DeleteAllChildMenuItems removes the children through the menu's memory
 * object: it resets the selection, marks the object dirty, frees each child's memory object and
 * drops the child's subtree from the build-info collection, then clears the collections.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using Calbelia.StreamPoint.Vmm;
	using Calbelia.StreamPoint.MediaPlayer.Core;
	using Calbelia.StreamPoint.MediaRemote.Atlanta.Queries;
	using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
	using Calbelia.Diagnostics.Log;
	using Calbelia.StreamPoint.MediaRemote.Resources;

	/// <summary>
	/// Defines the contract for a menu.
	/// </summary>
	public abstract class MenuBase : IMenuBase
	{
		[NonSerialized]
		private static Log Log = new Log();

		/// <summary>
		/// Unique string identifiers of specific generatable menus.
		/// </summary>
		public sealed class Ids
		{
			public const string MyMusic = "MyMusic";
			public const string DJList = "DJList";
			public const string AllRadio = "AllRadio";
			public const string RadioBySource = "RadioBySource";
			public const string Rooms = "Rooms";
			public const string Artists = "Artists";
			public const string MusicPlaylists = "MusicPlaylists";
			
			public const string ArtistView = "ArtistView";

			public const string ShuffleMode = "ShuffleMode";
			/// <summary>
			/// The same text that ChangeKeypadBacklight strips from the end of its parameter.
			/// </summary>
			public const string KeypadBacklight = "KeypadBacklight";
			public const string LcdDisplayLightDuration = "LcdDisplayLightDuration";
			public const string Contrast = "Contrast";
			public const string SleepTimeout = "SleepTimeout";

			public const string Home = "Home";

			public const string ScrollWheelPlayback = "ScrollWheelPlayback";
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MenuBase"/> class.
		/// </summary>
		/// <param name="components">The menu components for the menu.</param>
		protected MenuBase(MenuComponents components)
		{
			this.m_characterMap = components.CharacterMap;
			this.m_attributes = components.Attributes;
			this.m_bindings = components.Bindings;
			this.m_stencil = components.Stencil;
			this.m_mediaItem = components.MediaItem;
			this.m_id = components.Id;
			this.m_include = components.Include;
			this.Node = components.Node;
			this.Query = components.Query;
			this.m_checkable = components.Checkable;

			// Until CheckMark is set, even a checked item shows Constants.Icons.None in the first
			// title byte of the leaf layout.
			this.m_checkMark = Constants.Icons.None;
			
			// Empty switch strings make SwitchGroupBranch return an empty string.
			this.m_switchGroup = string.Empty;
			this.m_switchBranch = string.Empty;
			this.m_shortcut = string.Empty;
		}

		/// <summary>
		/// Gets the collection of menu items.
		/// </summary>
		/// <value>A collection of menu items.</value>
		public virtual IMenuItemCollection Items
		{
			get
			{
				if (this.m_menuItems == null)
				{
					// Created on first access, so reading Items on a menu without children creates
					// an empty collection. IsParent reads the field directly and so creates none.
					return this.m_menuItems = new MenuItemCollection(this);
				}
				else
				{
					return this.m_menuItems;
				}
			}
		}

		/// <summary>
		/// Gets the collection of fast menu items.
		/// </summary>
		/// <value>A collection of menu items.</value>
		public virtual IMenuItemCollection FastItems
		{
			get
			{
				if (this.m_fastItems == null)
				{
					return this.m_fastItems = new MenuItemCollection(this);
				}
				else
				{
					return this.m_fastItems;
				}
			}
		}

		/// <summary>
		/// Gets a boolean indicating if the menu is one that contains
		/// children menu item.
		/// </summary>
		/// <value>
		/// True if the menu contains children menu items; false otherwise.
		/// </value>
		public virtual bool IsParent
		{
			get
			{
				// A collection that was never created counts as no children. FastItems are not
				// considered.
				if (this.m_menuItems == null)
				{
					return false;
				}
				else
				{
					return this.m_menuItems.Count > 0;
				}
			}
		}

		/// <summary>
		/// Gets the group ID of the Switch set this menu item belongs to.
		/// </summary>
		public string SwitchGroup
		{
			get { return this.m_switchGroup; }
		}

		/// <summary>
		/// Gets the branch ID of the Switch set this menu item belongs to.
		/// </summary>
		public string SwitchBranch
		{
			get { return this.m_switchBranch; }
		}

		/// <summary>
		/// Gets a boolean indicating if the menu item is checkable.
		/// </summary>
		/// <value>
		/// True id the menu is checkable; false otherwise.
		/// </value>
		public bool Checkable
		{
			get { return this.m_checkable; }
		}

		/// <summary>
		/// Gets the character map info for this menu.
		/// </summary>
		public ICharacterMapResource CharacterMap
		{
			get { return this.m_characterMap; }
		}
		
		/// <summary>
		/// Gets the attributes collection for this menu.
		/// </summary>
		public IAttributeList Attributes
		{
			get { return this.m_attributes; }
		}

		/// <summary>
		/// Gets the stencil associated to the menu.
		/// </summary>
		public IStencil Stencil
		{
			get { return this.m_stencil; }
		}

		/// <summary>
		/// Gets the priority of the virtual memory page on which the menu
		/// is currently located.
		/// </summary>
		public int VmPriority
		{
			get
			{
				// Returns -1 while the memory object is not reserved. MemoryObject must be set
				// before this is read.
				if (this.MemoryObject.IsReserved == true)
				{
					return this.MemoryObject.Pointer.Page.Priority;
				}
				else
				{
					return -1;
				}
			}
		}
		
		/// <summary>
		/// Gets a boolean indicating if all children menu items have been
		/// created into memory.
		/// </summary>
		public bool ChildrenAreBuilt
		{
			get { return this.m_childrenAreBuilt;}
			set { this.m_childrenAreBuilt = value;}
		}

		/// <summary>
		/// Gets or sets the unique identifier of the menu.
		/// </summary>
		public string Id
		{
			get { return this.m_id; }
			set { this.m_id = value; }
		}
		
		/// <summary>
		/// Gets or sets the path to the external menu fragment to include.
		/// </summary>
		public string Include
		{
			get { return this.m_include; }
			set { this.m_include = value; }
		}
		
		/// <summary>
		/// Gets or sets the list representing the bindings of the menu.
		/// </summary>
		public IBindingList Bindings
		{
			get { return this.m_bindings; }
			set { this.m_bindings = value; }
		}
		
		/// <summary>
		/// Gets a string representing the Switch group and branch.
		/// </summary>
		/// <example>
		/// The SwitchGroupBranch string of a menu will be "mystroup.mybranch".
		/// </example>
		public string SwitchGroupBranch
		{
			get
			{
				// Only the group is tested. Group "g" with an empty branch gives "g.", and an
				// empty group gives an empty string whatever the branch is.
				if (this.m_switchGroup.Length > 0)
				{
					return string.Join(".", new string[] {this.m_switchGroup,
						this.m_switchBranch});
				}

				return string.Empty;
			}

			set
			{
				// The value needs at least one dot, or result[1] throws IndexOutOfRangeException.
				// "g.b" sets group g and branch b; for "a.b.c", "c" is dropped.
				string[] result = value.Split('.');
				this.m_switchGroup = result[0];
				this.m_switchBranch = result[1];
			}
		}

		/// <summary>
		/// Gets of sets a boolean indicating if the menu is checked or not.
		/// </summary>
		public bool Checked
		{
			get { return this.m_checked; }
			set { this.m_checked = value; }
		}

		/// <summary>
		/// Gets or sets a byte corresponding to the displayed check mark type.
		/// </summary>
		public byte CheckMark
		{
			get { return this.m_checkMark; }
			set { this.m_checkMark = value; }
		}
		
		/// <summary>
		/// Defines the associated memory object used to map the menu
		/// in the device's virtual memory.
		/// </summary>
		public IMenuMemoryObject MemoryObject
		{
			get { return this.m_memoryObject; }
			set { this.m_memoryObject = value; }
		}
		
		/// <summary>
		/// Gets or sets the MediaItem the menu is associated to (if any).
		/// </summary>
		public MediaItem MediaItem
		{
			get { return this.m_mediaItem; }
			set { this.m_mediaItem = value; }
		}
		
		/// <summary>
		/// Gets or sets the XML node from which the menu was generated. When
		/// no XML file serves as source to generate the menu, the value of this
		/// property is null.
		/// </summary>
		public XmlNode Node
		{
			get { return this.m_node; }
			set { this.m_node = value; }
		}
		
		/// <summary>
		/// Gets or sets a <see cref="Query"/> object representing the query associated
		/// to the menu.
		/// </summary>
		public Query Query
		{
			get { return this.m_query; }
			set { this.m_query = value; }
		}
		
		/// <summary>
		/// Gets or sets a string representing the shortcut to display on the
		/// menu.
		/// </summary>
		public string Shortcut
		{
			get { return this.m_shortcut; }
			set { this.m_shortcut = value; }
		}
		
		/// <summary>
		/// Gets a boolean indicating if the menu is an ancestor to the
		/// specified menu item.
		/// </summary>
		/// <param name="menuItem">
		/// The menu component to test for ancestry.
		/// </param>
		/// <returns>
		/// True if the menu is an ancestor of the specified menu item; false
		/// otherwise.
		/// </returns>
		public abstract bool IsAncestorOf(IMenuItem menuItem);

		/// <summary>
		/// Gets a reference to the root menu.
		/// </summary>
		/// <value>The root menu.</value>
		public abstract IRootMenu Root
		{ get; }

		/// <summary>
		/// Gets the level of the menu in virtual memory.
		/// </summary>
		/// <value>
		/// Zero (0) for root menu; one (1) for menu items of the root menu;
		/// and so on.
		/// </value>
		public abstract int Level
		{ get; }

		/// <summary>
		/// Delete all child memory object at existing under the change mode menu item.
		/// </summary>
		/// <param name="mediaRemoteObjects">
		/// Collection which contains all objects created for the current media remote device.
		/// </param>
		public void DeleteAllChildMenuItems(IMediaRemoteObjects mediaRemoteObjects)
		{
			// Works on MemoryObject.MenuComponent, so MemoryObject must be set. Regular and fast
			// children are both removed before ChildrenAreBuilt is cleared, and the flag then
			// reports that no children exist.
			Log.MethodEntryId(MemoryObject.MenuComponent, mediaRemoteObjects);

			//Remove children and clear collections.
			RemoveChildMenuItemCollection(MemoryObject.MenuComponent.Items, mediaRemoteObjects);
			RemoveChildMenuItemCollection(MemoryObject.MenuComponent.FastItems, mediaRemoteObjects);

			//Set the state to children do not exist (since they have just be deleted!).
			ChildrenAreBuilt = false;

			Log.MethodExitId(MemoryObject.MenuComponent);
		}

		/// <summary>
		/// Remove the child memory object of the specified children menu items collection.
		/// </summary>
		/// <param name="children">
		/// Holds the collection of child menu item objects from which the child
		/// memory objects will be removed.
		/// </param>
		/// <param name="mediaRemoteObjects">
		/// Collection which contains all objects created for the current media remote device.
		/// </param>
		private void RemoveChildMenuItemCollection(IMenuItemCollection children, IMediaRemoteObjects mediaRemoteObjects)
		{
			// A null or empty collection is left alone, without resetting the selection or marking
			// the object dirty.
			if (children != null && children.Count > 0)
			{
				(MemoryObject as IMenuItemCollectionMemoryObject).ResetSelectedChildItem();
				// The memory object must implement IMenuItemCollectionMemoryObject, or the as-cast
				// above gives null. The reset sends the selection back to the default first child,
				// and MarkDirty flags the changed object.
				MemoryObject.MarkDirty();

				foreach(IMenuItem menuItem in children)
				{
					// Each child's memory object is freed and its subtree's Ids are removed while
					// the child is still in the collection. Clear runs only after the loop.
					menuItem.MemoryObject.Free();
					RemoveMenuFromMenuBuildInfoCollection(menuItem, mediaRemoteObjects);
				}

				//Clear the children memory objects collection!
				children.Clear();
			}
		}

		/// <summary>
		/// Remove child menu item recursively from the Menu build info collection.
		/// </summary>
		/// <param name="menuItem">
		/// The menu item being recursively use to remove the chain of menu item from
		/// the collection.
		/// </param>
		/// <param name="mediaRemoteObjects">
		/// Collection which contains all objects created for the current media remote device.
		/// </param>
		private void RemoveMenuFromMenuBuildInfoCollection(IMenuItem menuItem, IMediaRemoteObjects mediaRemoteObjects)
		{
			// Removes Ids across the whole subtree, regular and fast children alike. An item with
			// an empty Id is skipped, but its children are still visited. For example, removing an
			// "Artists" item with an "ArtistView" child drops both entries if they are present.
			IMenuBuildInfoCollection collection = mediaRemoteObjects.MenuBuildInfoCollection;
			string id = menuItem.Id;

			if (id.Length > 0)
			{
				if (collection.Contains(id))
				{
					// Contains is checked first, so an Id that is not in the collection is never
					// passed to Remove.
					collection.Remove(id);
				}
			}

			if (menuItem.Items != null)
			{
				foreach (IMenuItem child in menuItem.Items)
				{
					RemoveMenuFromMenuBuildInfoCollection(child, mediaRemoteObjects);
				}
			}

			if (menuItem.FastItems != null)
			{
				foreach (IMenuItem child in menuItem.FastItems)
				{
					RemoveMenuFromMenuBuildInfoCollection(child, mediaRemoteObjects);
				}
			}
		}

		/// <summary>
		/// Generic collection of menu items.
		/// </summary>
		private IMenuItemCollection m_menuItems;

		/// <summary>
		/// Generic collection of fast menu items.
		/// </summary>
		private IMenuItemCollection m_fastItems;

		/// <summary>
		/// Boolean indicating if the children menus were built.
		/// </summary>
		private bool m_childrenAreBuilt;

		/// <summary>
		/// Boolean indicating if the menu item is checkable.
		/// </summary>
		private bool m_checkable;
		/// <summary>
		/// State of the checkable menu item.
		/// </summary>
		private bool m_checked;

		/// <summary>
		/// Byte representing the check mark.
		/// </summary>
		private byte m_checkMark;
		/// <summary>
		/// The shortcut.
		/// </summary>
		private string m_shortcut;

		/// <summary>
		/// Memory object linked to this menu.
		/// </summary>
		private IMenuMemoryObject m_memoryObject;

		/// <summary>
		/// Holds the collection of attributes for the menu.
		/// </summary>
		private IAttributeList m_attributes;

		/// <summary>
		/// Holds the collection of bindings.
		/// </summary>
		private IBindingList m_bindings;

		/// <summary>
		/// Gets the character map associated to the menu component.
		/// </summary>
		private ICharacterMapResource m_characterMap;

		/// <summary>
		/// Gets the stencil associated to the menu component.
		/// </summary>
		private IStencil m_stencil;

		/// <summary>
		/// Unique identifier of the menu item.
		/// </summary>
		private string m_id;

		/// <summary>
		/// External menu fragment to include.
		/// </summary>
		private string m_include;
		/// <summary>
		/// The Switch Menu's group.
		/// </summary>
		private string m_switchGroup;
		/// <summary>
		/// The Switch Menu's branch.
		/// </summary>
		private string m_switchBranch;
		/// <summary>
		/// Media item associated to the menu item.
		/// </summary>
		private MediaItem m_mediaItem;
		/// <summary>
		/// XML node to which the menu corresponds.
		/// </summary>
		private XmlNode m_node;
		/// <summary>
		/// Query associated to this menu.
		/// </summary>
		private Query m_query;
	}
}

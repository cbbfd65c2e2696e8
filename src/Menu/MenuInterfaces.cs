/*
 * Contracts of the menu tree: a menu (IMenuBase) with its components, children and memory object;
 * a menu item placed under a parent (IMenuItem); the root, leaf and submenu kinds; the item and
 * root collections; and the menu switches. The classes in this folder implement them.
 */
using System.Collections;
using System.Xml;

using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// A menu: components read from the device specification, children and a memory object.
	/// </summary>
	public interface IMenuBase
	{
		/// <summary>Regular children.</summary>
		IMenuItemCollection Items { get; }
		/// <summary>Fast (alternate) children used when scrolling fast.</summary>
		IMenuItemCollection FastItems { get; }
		/// <summary>True when the menu has regular children.</summary>
		bool IsParent { get; }
		/// <summary>Group of the switch this menu belongs to.</summary>
		string SwitchGroup { get; }
		/// <summary>Branch of the switch this menu belongs to.</summary>
		string SwitchBranch { get; }
		/// <summary>Switch group and branch joined by a dot.</summary>
		string SwitchGroupBranch { get; set; }
		/// <summary>True when the title starts with a check mark.</summary>
		bool Checkable { get; }
		/// <summary>Check state.</summary>
		bool Checked { get; set; }
		/// <summary>Glyph shown as check mark.</summary>
		byte CheckMark { get; set; }
		/// <summary>Character map of the menu.</summary>
		ICharacterMapResource CharacterMap { get; }
		/// <summary>Attributes; attribute 0 is the title.</summary>
		IAttributeList Attributes { get; }
		/// <summary>Bindings of the menu.</summary>
		IBindingList Bindings { get; set; }
		/// <summary>Display stencil.</summary>
		IStencil Stencil { get; }
		/// <summary>True once the children have been built.</summary>
		bool ChildrenAreBuilt { get; set; }
		/// <summary>Identifier of the menu (empty for anonymous items).</summary>
		string Id { get; set; }
		/// <summary>Menu fragment still to include.</summary>
		string Include { get; set; }
		/// <summary>Memory object mapping the menu into virtual memory.</summary>
		IMenuMemoryObject MemoryObject { get; set; }
		/// <summary>Media item the menu was built from, if any.</summary>
		MediaItem MediaItem { get; set; }
		/// <summary>Specification node the menu was built from.</summary>
		XmlNode Node { get; set; }
		/// <summary>Query of the menu, if any.</summary>
		Query Query { get; set; }
		/// <summary>Root of the tree.</summary>
		IRootMenu Root { get; }
		/// <summary>Level in the tree, 0 for the root.</summary>
		int Level { get; }
		/// <summary>Frees and removes all children.</summary>
		void DeleteAllChildMenuItems(IMediaRemoteObjects mediaRemoteObjects);
	}

	/// <summary>
	/// A menu placed in the collection of a parent menu.
	/// </summary>
	public interface IMenuItem : IMenuBase
	{
		/// <summary>Parent menu.</summary>
		IMenuBase Parent { get; }
		/// <summary>Which collection of the parent holds the item.</summary>
		CollectionId CollectionId { get; }
		/// <summary>True when held by the parent's fast items.</summary>
		bool IsFast { get; }
		/// <summary>Collection of the parent that holds the item.</summary>
		IMenuItemCollection Collection { get; }
		/// <summary>Index in Collection.</summary>
		int Index { get; }
		/// <summary>Position among all items; Index unless forced.</summary>
		int ItemPosition { get; set; }
		/// <summary>Previous sibling, or the override when set.</summary>
		IMenuItem PreviousItem { get; set; }
		/// <summary>Next sibling, or the override when set.</summary>
		IMenuItem NextItem { get; set; }
		/// <summary>Ancestor at the given level.</summary>
		IMenuBase GetAncestorAt(int level);
	}

	/// <summary>Top of the menu tree.</summary>
	public interface IRootMenu : IMenuBase
	{
	}

	/// <summary>A menu item without children.</summary>
	public interface ILeafMenuItem : IMenuItem
	{
	}

	/// <summary>A menu item that opens a submenu.</summary>
	public interface ISubmenuMenuItem : IMenuItem
	{
	}

	/// <summary>Ordered menu items of one parent.</summary>
	public interface IMenuItemCollection : IEnumerable
	{
		int Count { get; }
		IMenuItem this[int index] { get; }
		bool Contains(IMenuItem menuItem);
		int IndexOf(IMenuItem menuItem);
		/// <summary>Appends the item and makes the owner its parent.</summary>
		int Add(IMenuItem menuItem);
		void Clear();
	}

	/// <summary>Ordered list of root menus.</summary>
	public interface IRootMenuCollection : IEnumerable
	{
		IRootMenu this[int index] { get; }
		int Add(IRootMenu rootMenu);
		void Clear();
	}

	/// <summary>An on/off switch of a menu.</summary>
	public interface IMenuSwitch
	{
	}

	/// <summary>Menu switches by key.</summary>
	public interface IMenuSwitchList : IEnumerable
	{
		bool Contains(string id);
		/// <summary>Switch with the key, or null.</summary>
		MenuSwitch GetItem(string id);
		void Add(MenuSwitch menuSwitch);
	}
}

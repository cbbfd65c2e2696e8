/*
 * Top of the menu tree: it is its own root, sits at level 0, and counts as an ancestor of any
 * item, so parent walks that start from an item end here.
 */
using System;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Represents the root structure of all menus. Commonly known as a parent menu, the
	/// root opens and manages all other submenus, recursively. It is unique.
	/// </summary>
	public sealed class RootMenu : MenuBase, IRootMenu
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="components">Components required to build a root menu.</param>
		public RootMenu(MenuComponents components)
			: base(components)
		{
			MemoryObject = new RootMenuMemoryObject(this);
		}

		/// <summary>
		/// <see cref="object.ToString"/>
		/// </summary>
		public override string ToString()
		{
			return String.Format("[{0}]", this.GetType().Name);
		}

		/// <summary>
		/// <see cref="IMenuItem.IsAncestorOf"/>
		/// </summary>
		public override bool IsAncestorOf(IMenuItem menuItem)
		{
			// Returns true for any item, including one that is not attached to this tree.
			return true;
		}

		/// <summary>
		/// <see cref="IMenuBase.Root"/>
		/// </summary>
		public override IRootMenu Root
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// <see cref="IMenuBase.Level"/>
		/// </summary>
		public override int Level
		{
			get
			{
				// Children compute their level by adding one to this value, so direct children are
				// at level 1.
				return 0;
			}
		}
	}
}

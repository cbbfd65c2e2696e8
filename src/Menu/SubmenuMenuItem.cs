/*
 * Menu item that opens a submenu; it creates its own memory object and tests ancestry by walking
 * up the parent chain.
 */
using System;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Represents a menu item that opens a submenu.
	/// </summary>
	sealed class SubmenuMenuItem : MenuItem, ISubmenuMenuItem
	{
		public SubmenuMenuItem(MenuComponents components)
			: base(components)
		{
			MemoryObject = new SubmenuMenuItemMemoryObject(this);
		}

		/// <summary>
		/// <see cref="object.ToString"/>
		/// </summary>
		public override string ToString()
		{
			return String.Format("[{0}: Level={1}, Index={2}]",
				this.GetType().Name, this.Level, this.Index);
		}

		/// <summary>
		/// <see cref="IMenuItem.IsAncestorOf"/>
		/// </summary>
		public override bool IsAncestorOf(IMenuItem menuItem)
		{
			// Walks the candidate's parents upward until it reaches this item's level, then checks
			// that the menu found there is this item. A candidate whose parent is not deeper than
			// this item skips the loop and fails the level test.
			int thisLevel = this.Level;
			IMenuBase tempMenuItem = menuItem.Parent;
			int tempLevel = tempMenuItem.Level;

			while (tempLevel > thisLevel)
			{
				tempMenuItem = (tempMenuItem as IMenuItem).Parent;
				tempLevel--;
			}

			return thisLevel == tempLevel && tempMenuItem == this;
		}
	}
}

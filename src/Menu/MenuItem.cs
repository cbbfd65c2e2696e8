/*
 * Gives every menu item its place in the menu tree by asking its parent: root, level, owning
 * collection, index and neighbours are worked out again on each read from Parent and the parent's
 * Items or FastItems lists, not stored. Two kinds of stored state can take the place of those
 * derived answers: a forced item position, and overridden previous and next items. Each of these
 * wins whenever it is set. Parent must be assigned before most of these members give a useful
 * result.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Represents the base class for all Menu Items categories.  
	/// </summary>
	internal abstract class MenuItem : MenuBase, IMenuItem
	{
		#region Fields

		/// <summary>
		/// Holds the <see cref="IMenuBase"/> object owning this instance.
		/// </summary>
		private IMenuBase m_parent = null;

		/// <summary>
		/// Holds the <see cref="IMenuItem"/> whose <see cref="NextItem"/> is overriden.
		/// </summary>
		private IMenuItem m_overridenPreviousItem = null;

		/// <summary>
		/// Holds the <see cref="IMenuItem"/> whose <see cref="PreviousItem"/> is overriden.
		/// </summary>
		private IMenuItem m_overridenNextItem = null;

		/// <summary>
		/// Used to memorize the position of this item.  Will usually remain -1. Will be forced by the
		/// animating object to avoid trouble to retrieving the item positions from memory objects.
		/// </summary>
		private int m_itemPosition = -1;
		
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="components">Parameters from xml required to build a menu item.</param>
		protected MenuItem(MenuComponents components)
			: base(components)
		{
		}

		#region Properties

		/// <summary>
		/// <see cref="IMenuBase.Root"/>
		/// </summary>
		public override IRootMenu Root
		{
			get
			{
				if (this.Parent == null)
				{
					return null;
				}

				return this.Parent.Root;
			}
		}

		/// <summary>
		/// <see cref="IMenuBase.Level"/>
		/// </summary>
		public override int Level
		{
			get
			{
				// Each level adds one to the parent's level, so a direct child of the root menu
				// (level 0) gets level 1, and a detached item reports -1.
				if (this.Parent == null)
				{
					return -1;
				}

				return this.Parent.Level + 1;
			}
		}

		/// <summary>
		/// <see cref="IMenuItem.CollectionId"/>
		/// </summary>
		public CollectionId CollectionId
		{
			get
			{
				// Membership in the parent's FastItems decides the answer; any item not found
				// there counts as Normal, even if it is also absent from Items. Unlike Collection
				// and Index, this getter does not check for a null Parent.
				if (this.Parent.FastItems.Contains(this))
				{
					return CollectionId.Fast;
				}

				return CollectionId.Normal;
			}
		}

		/// <summary>
		/// <see cref="IMenuItem.IsFast"/>
		/// </summary>
		public bool IsFast
		{
			get { return this.CollectionId == CollectionId.Fast; }
		}

		/// <summary>
		/// <see cref="IMenuItem.Collection"/>
		/// </summary>
		public IMenuItemCollection Collection
		{
			get
			{
				if (this.Parent == null)
				{
					return null;
				}

				if (this.CollectionId == CollectionId.Fast)
				{
					return this.Parent.FastItems;
				}

				return this.Parent.Items;
			}
		}

		/// <summary>
		/// <see cref="IMenuItem.Index"/>
		/// </summary>
		public int Index
		{
			get
			{
				if (this.Collection == null)
				{
					return -1;
				}

				return this.Collection.IndexOf(this);
			}
		}

		/// <summary>
		/// <see cref="IMenuItem.ItemPosition"/>
		/// </summary>
		public int ItemPosition
		{
			get
			{
				// -1 is the marker for "not forced", so the position falls back to the live Index;
				// setting -1 again restores that fallback.
				if(m_itemPosition!=-1)
				{
					return m_itemPosition;
				}
				return this.Index;
			}
			set
			{
				m_itemPosition = value;
			}
		}

		/// <summary>
		/// <see cref="IMenuItem.PreviousItem"/>
		/// </summary>
		public IMenuItem PreviousItem
		{
			get
			{
				// A set override wins over the collection order; assigning null returns to the
				// computed neighbour.
				if (m_overridenPreviousItem != null)
				{
					return m_overridenPreviousItem;
				}

				if (this.Collection == null)
				{
					return null;
				}

				// Index 0 has no predecessor, and -1 means the item was not found in its
				// collection.
				if (this.Index <= 0)
				{
					return null;
				}
				
				return this.Collection[this.Index - 1];
			}
			set
			{
				m_overridenPreviousItem = value;
			}
		}

		/// <summary>
		/// <see cref="IMenuItem.NextItem"/>
		/// </summary>
		public IMenuItem NextItem
		{
			get
			{
				if (m_overridenNextItem != null)
				{
					return m_overridenNextItem;
				}

				if (this.Collection == null)
				{
					return null;
				}

				// The last item has no successor; in a collection of 5, Index 4 returns null here, and
				// -1 means the item was not found in its collection.
				if (this.Index < 0 || this.Index >= this.Collection.Count - 1)
				{
					return null;
				}

				return this.Collection[this.Index + 1];
			}
			set
			{
				m_overridenNextItem = value;
			}
		}

		/// <summary>
		/// <see cref="IMenuBase.Parent"/>
		/// </summary>
		public IMenuBase Parent
		{
			get
			{
				return this.m_parent;
			}
			set
			{
				this.m_parent = value;
			}
		}
		#endregion

		#region IMenuItem Members

		/// <summary>
		/// <see cref="IMenuItem.GetAncestorAt"/>
		/// </summary>
		public IMenuBase GetAncestorAt(int level)
		{
			// Climbs one parent per call until the requested level sits directly above the current
			// item. For an item at level 3, GetAncestorAt(1) asks its level 2 parent, which
			// returns its own parent. The level must lie between 0 and Level - 1.
			if (level == this.Level - 1)
			{
				return this.Parent;
			}

			return (this.Parent as IMenuItem).GetAncestorAt(level);
		}

		#endregion
	}
}

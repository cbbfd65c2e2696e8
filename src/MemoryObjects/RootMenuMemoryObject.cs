/*
 * Represents the top of the menu tree as a memory object. It reuses the submenu memory object
 * built from an IRootMenu, but fixes its place in the navigation: it has no parent, no previous or
 * next sibling, and its index is always 0. ToString labels it with Attribute0 from the base.
 */
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	/// <summary>
	/// Represents the root menu memory object
	/// </summary>
	[MonitorNode("Root Menu", Constants.MonitorImageIndexes.MenuItem)]
	internal sealed class RootMenuMemoryObject : SubmenuMenuItemMemoryObject
	{
		#region Public constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="rootMenu">Reference on the corresponding menu</param>
		public RootMenuMemoryObject(IRootMenu rootMenu) : base(rootMenu)
		{
		}
		#endregion

		#region Private constructors
		private RootMenuMemoryObject()
		{
		}
		#endregion

		#region Override
		public override string ToString()
		{
			return string.Format("[Root Menu: '{0}']", Attribute0);
		}
		#endregion

		#region IMenuItemMemoryObject implementation
		/// <summary>
		/// Gets <see cref="IMenuMemoryObject">parent menu memory object</see> for this memory object
		/// </summary>
		public override IMenuMemoryObject ParentMenuMemoryObject
		{
			get
			{
				// A null parent marks this object as the top of the tree.
				return null;
			}
		}
		#endregion

		#region Skipping implementation
		/// <summary>
		/// Gets or sets the previous item
		/// </summary>
		public override IMenuItem PreviousItem
		{
			get{return null;}
		}

		/// <summary>
		/// Gets or sets the next item
		/// </summary>
		public override IMenuItem NextItem
		{
			get{return null;}
		}

		/// <summary>
		/// Gets or sets the index of the menu item within the menu
		/// </summary>
		public override ushort MenuIndex
		{
			get{return 0;}
			// The setter ignores its value, so MenuIndex stays 0 whatever callers assign.
			set{}
		}
		#endregion
	}
}

/*
 * Base of the memory objects that menus are mapped on. It keeps the menu component, and finds the
 * neighbour items and their memory objects through the component's place in its parent's items.
 * An overridden neighbour replaces the computed one when the header is written. Subclasses give
 * the header layout: where the neighbour pointers and the first attribute lie.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	using Calbelia.StreamPoint.Vmm;
	using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

	internal abstract class MenuMemoryObject : MemoryBlock, IMenuMemoryObject
	{
		/// <summary>
		/// Stands for "no item" where a neighbour is overridden: it is never placed, so its
		/// pointer is the null pointer.
		/// </summary>
		public static readonly IMenuMemoryObject Null = new NullMenuMemoryObject();

		private sealed class NullMenuMemoryObject : MenuMemoryObject
		{
			public override int Size
			{
				get { return 0; }
			}

			public override void Write()
			{
			}

			public override int PreviousItemPointerVirtualAddress
			{
				get { return -1; }
			}

			public override int NextItemPointerVirtualAddress
			{
				get { return -1; }
			}

			protected override int Attribute0Offset
			{
				get { return 0; }
			}
		}

		protected MenuMemoryObject()
		{
		}

		protected MenuMemoryObject(IMenuBase menuComponent)
		{
			this.m_menuComponent = menuComponent;
		}

		public IMenuBase MenuComponent
		{
			get { return this.m_menuComponent; }
		}

		public virtual IMenuItem PreviousItem
		{
			// A menu that is not an item (a root menu) has no neighbours.
			get
			{
				IMenuItem menuItem = this.m_menuComponent as IMenuItem;
				return menuItem != null ? menuItem.PreviousItem : null;
			}
		}

		public virtual IMenuItem NextItem
		{
			get
			{
				IMenuItem menuItem = this.m_menuComponent as IMenuItem;
				return menuItem != null ? menuItem.NextItem : null;
			}
		}

		public IMenuMemoryObject PreviousItemMemoryObject
		{
			get { return this.PreviousItem != null ? this.PreviousItem.MemoryObject : null; }
		}

		public IMenuMemoryObject NextItemMemoryObject
		{
			get { return this.NextItem != null ? this.NextItem.MemoryObject : null; }
		}

		public IMenuMemoryObject OverridenPreviousItemMemoryObject
		{
			get { return this.m_overridenPreviousItemMemoryObject; }
			set { this.m_overridenPreviousItemMemoryObject = value; }
		}

		public IMenuMemoryObject OverridenNextItemMemoryObject
		{
			get { return this.m_overridenNextItemMemoryObject; }
			set { this.m_overridenNextItemMemoryObject = value; }
		}

		public abstract int PreviousItemPointerVirtualAddress
		{
			get;
		}

		public abstract int NextItemPointerVirtualAddress
		{
			get;
		}

		public int Attribute0VirtualAddress
		{
			// -1 while the object has no address.
			get { return this.IsReserved ? this.VirtualAddress + this.Attribute0Offset : -1; }
		}

		protected abstract int Attribute0Offset
		{
			get;
		}

		private IMenuBase m_menuComponent;
		private IMenuMemoryObject m_overridenPreviousItemMemoryObject;
		private IMenuMemoryObject m_overridenNextItemMemoryObject;
	}
}

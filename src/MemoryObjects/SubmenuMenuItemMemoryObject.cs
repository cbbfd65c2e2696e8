/*
 * Lays out a submenu item. It extends the leaf layout with a selected child pointer, a row offset
 * byte and a child count, which moves the title from offset 27 to 33. Size, Pages, the link
 * properties and the title rules come from the leaf type. Reserve, Write, Free and the address
 * properties are overridden to match the new offsets. The selected child and the row offset are
 * kept here. ResetSelectedChildItem clears them, so that Write falls back to the first child. Free
 * releases reserved child items before running the leaf type's Free.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.ComponentModel;
	using IBindingList = Calbelia.StreamPoint.MediaRemote.Atlanta.IBindingList;
	using Calbelia.StreamPoint.MediaPlayer.Core;
	using Calbelia.StreamPoint.Vmm;
	using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
	using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders;
	using Calbelia.StreamPoint.Vmm.Lm;
	using Calbelia.Diagnostics.Log;
	using Calbelia.StreamPoint.MediaRemote.Resources;

	/// <summary>
	///		Provides a memory object for submenu menu items.
	/// </summary>
	/// <remarks>
	///		A submenu menu item memory object have one or more attributes, 
	/// one or more bindings and one or more child memory objects.
	/// </remarks>
	[MonitorNode("Submenu Menu Item", Constants.MonitorImageIndexes.MenuItem)]
	[MonitorAction("Build Forward", "BuildForward")]
	[MonitorAction("Delete all child menu items", "DeleteAllChildMenuItems")]
	[MonitorAction("Read Selected Row Offset in Physical Memory",
		 "ReadSelectedRowOffsetInPhysicalMemory")]
	internal class SubmenuMenuItemMemoryObject :
		LeafMenuItemMemoryObject, IMenuItemCollectionMemoryObject
	{
		/// <summary>
		/// Value of the offset of attribute 0 in virtual memory.
		/// </summary>
		private const int Attribute0OffsetValue = 33;

		/// <summary>
		/// Initializes a new instance of the <see cref="SubmenuMenuItemMemoryObject"/> class.
		/// </summary>
		/// <param name="menuComponent">The menu component to map.</param>
		protected SubmenuMenuItemMemoryObject(IMenuBase menuComponent)
			:base(menuComponent)
		{
			return;
		}
		
		/// <summary>
		///		Initializes a new instance of the <see cref="SubmenuMenuItemMemoryObject"/>
		///	class.
		/// </summary>
		/// <param name="submenuMenuItem">
		///		The menu item that will be represented by the new instance.
		///	</param>
		public SubmenuMenuItemMemoryObject(ISubmenuMenuItem submenuMenuItem)
			:this((IMenuBase)submenuMenuItem)
		{
			return;
		}
		
		/// <summary>
		///		Initializes a new instance of the<see cref="SubmenuMenuItemMemoryObject"/>
		///	class.
		/// </summary>
		protected SubmenuMenuItemMemoryObject()
		{
			return;
		}

		/// <summary>
		///		Provides a string representation of the object.
		/// </summary>
		/// <remarks>
		///		This overriden method returns a string representing the
		/// constant value that differentiate this menu memory object from
		/// other types of memory objects.
		/// </remarks>
		public override string ToString()
		{
			return string.Format("[Submenu Menu Item: '{0}']", this.Attribute0);
		}

		/// <summary>
		///		Reserves the necessary space in the virtual memory to store
		/// the memory object itself, the memory objects containing the
		/// menu item attributes and the memory object containing the menu
		/// item bindings.
		/// </summary>
		/// <param name="virtualMemory">
		///		Object that allows to reserve segments in virtual memory.
		///	</param>
		/// <param name="priority">
		///		Priority of the reserved memory.
		///	</param>
		public override void Reserve(IVirtualMemoryManagement virtualMemory,
			int priority)
		{
			// Calculate the length to be reserved for the first line of this
			// this menu item.
			IAttribute firstAttribute = this.MenuComponent.Attributes[0];
			// Unlike the leaf type, no byte is added for a check mark, because this Write never
			// writes one. A 70-byte title still reserves 64 bytes.
			string text =  firstAttribute.Value as string; 
			int characterCount = System.Text.Encoding.Default.GetByteCount(text);

			// At most, this implementation will reserve a length that is
			// sufficient to store the title of the menu item.
			this.m_attribute0LengthInVM =
				Math.Min(characterCount, FirmwareMaxTextLength);
			
			// Reserve space for this memory object.
			virtualMemory.Reserve(this, priority);
			
			// Reserve space in virtual memory for the attribute memory object.
			this.MenuComponent.Attributes.MemoryObjects.Reserve(virtualMemory,
				priority);
			
			// Reserve space in virtual memory for the binding memory object.
			IBindingList bindings = this.MenuComponent.Bindings;
						
			// Same order as the leaf type: the title length is set, then this object, its
			// attributes and, if not yet reserved, the first non-empty binding list are reserved.
			if (bindings != null)
			{
				IBindingList firstNotEmptyBindingList =
					bindings.FirstNotEmptyBindingList;

				if (firstNotEmptyBindingList != null &&
					firstNotEmptyBindingList.MemoryObjects.IsReserved == false)
				{
					firstNotEmptyBindingList.MemoryObjects.Reserve(virtualMemory,
						priority);
				}
			}
			return;
		}

		/// <summary>
		///		Writes the value of the memory blocks included in the menu item 
		/// memory object in virtual memory.
		/// </summary>
		public override void Write()
		{
			// Header layout: byte 0 is the type, 1 for a submenu. Three-byte pointers follow at 1
			// (parent) and 4 (selected child), and the row offset byte is at 7. More pointers
			// follow at 8 (previous), 11 (next), 14 and 17 (null), 20 (first binding) and 23
			// (first attribute). The stencil id is at 26, the index at 27-28, the child count at
			// 29-30, the character map at 31, the title length at 32 and the title from 33.
			IMemoryPage page = this.Pointer.Page;

			// Write the menu type (submenu menu item) at offset 0.
			page.Write(this, 0, Atlanta.Key.NonContinuationType.MenuItem);

			// Write the pointer to the parent menu memory object at offset 1.
			page.Write(this, 1,
					this.ParentMenuMemoryObject != null ?
					this.ParentMenuMemoryObject.Pointer : Pointer.Null);
			
			// Write the pointer to the selected child menu item memory object at offset 4.
			page.Write(this, 4, this.SelectedChildItemMemoryObject != null ?
				this.SelectedChildItemMemoryObject.Pointer : Pointer.Null);
			
			// Write the selected item row offset at offset 7.
			page.Write(this, 7, Convert.ToByte(this.SelectedRowOffset));
			
			// Write the pointer to the previous item menu memory object at offset 8.
			IMenuMemoryObject previousItemMenuMemoryObject =
				this.OverridenPreviousItemMemoryObject != null
				? this.OverridenPreviousItemMemoryObject
				: this.PreviousItemMemoryObject;				

			// As in the leaf type, an overridden neighbour takes precedence. The previous pointer
			// is at +8 here and the next pointer at +11, which the address properties below
			// report.
			page.Write(this, 8, previousItemMenuMemoryObject != null ?
				previousItemMenuMemoryObject.Pointer : Pointer.Null);
			
			// Write the pointer to the next item menu memory object at offset 11.
			IMenuMemoryObject nextItemMenuMemoryObject =
				this.OverridenNextItemMemoryObject != null
				? this.OverridenNextItemMemoryObject
				: this.NextItemMemoryObject;

			page.Write(this, 11, nextItemMenuMemoryObject != null ?
				nextItemMenuMemoryObject.Pointer : Pointer.Null);

			// Write the pointer to the first child menu item memory
			// object at offset 14. This field is not used by current
			// micro-controller implementation and is only provided for
			// future support.
			page.Write(this, 14, Pointer.Null);

			// Write the pointer to the selected child menu item memory
			// object at offset 17. This field is not used by current
			// micro-controller implementation and is only provided for
			// future support.
			page.Write(this, 17, Pointer.Null);
					
			// Write the pointer to the first bindiong memory object at offset 20.
			page.Write(this, 20, this.FirstBindingMemoryObject != null ?
				this.FirstBindingMemoryObject.Pointer : Pointer.Null);
			
			// Write the pointer to the first attribute memory object at offset 23.
			page.Write(this, 23, this.FirstAttributeMemoryObject != null ?
				this.FirstAttributeMemoryObject.Pointer : Pointer.Null);

			// Write the stencil ID at offset 26.
			page.Write( this, 26, this.StencilId );

			// Write the menu item index at offset 27, the select child count 
			// at offset 29 and the character map index at offset 31.
			ushort menuIndex = this.MenuIndex;
			// The index and the child count are both written high byte first. A menu index of 300
			// gives 0x01, 0x2C at 27-28, and 300 children give the same two bytes at 29-30.
			ICharacterMapResource characterMap = this.MenuComponent.CharacterMap;
			byte characterMapIndex = Convert.ToByte(characterMap != null
				? characterMap.Index : 0);
			page.Write(this, 27,
				Convert.ToByte(menuIndex >> 8),
				Convert.ToByte(menuIndex & 0x00ff),
				Convert.ToByte(this.ChildrenMenuItemsCount >> 8),
				Convert.ToByte(this.ChildrenMenuItemsCount & 0x00ff),
				characterMapIndex);

			// Write the text of the attribute 0, that will be first displayed
			// by the firmware, at offset 33.

			byte[] firstAttribute;

			// The length is 0 only for an empty title, which leaves just a zero length byte at 32.
			if (this.m_attribute0LengthInVM > 0 )
			{
				IAttribute attribute0 = this.MenuComponent.Attributes[0];
				
				Debug.Assert(attribute0 != null);

				string attribute0Text = attribute0.Value as string;

				// Write through a temporary byte array, which will have the
				// desired final length.
				firstAttribute = new byte[this.m_attribute0LengthInVM];

				byte[] firstAttributeTextBytes =
					System.Text.Encoding.Default.GetBytes(attribute0Text);

				// The text must still have at least the reserved number of bytes. A 70-byte title
				// copies its first 64 bytes, and then its 64th byte is replaced by the ellipsis.
				Array.Copy(firstAttributeTextBytes, 0, firstAttribute, 0,
					this.m_attribute0LengthInVM);

				if (firstAttributeTextBytes.Length > this.m_attribute0LengthInVM)
				{
					firstAttribute[this.m_attribute0LengthInVM - 1] =
						HorizontalEllipsisAnsiCharacterCode;
				}
			}
			else
			{
				firstAttribute = new byte[0];
			}

			// The title length sits at 32, directly before the title, and is at most 64.
			page.Write(this, 32, Convert.ToByte(firstAttribute.Length));
			page.Write( this, Attribute0OffsetValue, firstAttribute );

			return;
		}
		
		/// <summary>
		///		Frees the memory object and all associated memory objects.
		/// </summary>
		public override void Free()
		{
			// Free all the child menu items' memory objects.
			foreach (IMenuItem menuItem in this.MenuComponent.Items)
			{
				// Only regular Items are visited; FastItems are not freed by this loop. A child
				// that is itself a submenu frees its own children in turn, before this object is
				// freed.
				IMenuMemoryObject memoryObject = menuItem.MemoryObject;

				if (memoryObject.IsReserved == true)
				{
					memoryObject.Free();
				}
			}

			// Call base class implementation of this method to do the final
			// job of freeing the memory object itself.
			base.Free();
			
			return;
		}
		
		/// <summary>
		///		Gets the virtual address to use to reference the pointer to
		/// the previous item on this menu item memory object.
		/// </summary>
		public override int PreviousItemPointerVirtualAddress
		{
			get
			{
				if (this.IsReserved == false)
				{
					// The previous pointer is at +8 here, not +4 as in the leaf layout, because
					// the selected child pointer and the row offset come first.
					return -1;
				}

				// The menu type, the parent and selected child pointers and the
				// selected row offset precede the previous item pointer.
				return this.VirtualAddress + 8;
			}
		}
		
		/// <summary>
		///		Gets the virtual address to use to reference the pointer to
		/// the next item on this menu item's parent menu memory object.
		/// </summary>
		public override int NextItemPointerVirtualAddress
		{
			get
			{
				if (this.IsReserved == false)
				{
					return -1;
				}

				// The next item pointer directly follows the previous item pointer.
				return this.VirtualAddress + 11;
			}
		}
		
		/// <summary>
		/// Gets the offset of the first attribute in the memory object.
		/// </summary>
		protected override int Attribute0Offset
		{
			get { return Attribute0OffsetValue; }
		}
		
		/// <summary>
		///		Gets the virtual address of the menu's unique identifier in
		/// virtual memory.
		/// </summary>
		public override int MenuIndexVirtualAddress
		{
			get
			{
				if (this.IsReserved == false)
				{
					return -1;
				}

				// 1 + 6 + 1 + 18 + 1 = 27, the offset where Write puts the index's high byte.
				return this.VirtualAddress + sizeof(byte) +	// Component type
					6 +					// Parent and selected child pointers
					sizeof(byte) + 		// selected item offset
					18 +				// previous, next, first child, selected child, binding and attribute pointers
					sizeof(byte);		// stencil index
			}
		}
		
		/// <summary>
		/// Gets or sets the selected child menu item.
		/// </summary>
		[ReadOnly(true)]
		public IMenuItem SelectedChildItem
		{
			get
			{
				// A null stored item means no explicit choice, so the first child is returned, or
				// null when there are no children.
				if (this.m_selectedChildItem != null)
				{
					return this.m_selectedChildItem;
				}
				else
				{
					return this.DefaultSelectedChildItem;
				}
			}

			set { this.m_selectedChildItem = value; }
		}
		
		/// <summary>
		/// Gets or sets an offset from the first child menu item (0, 1, 2, ...).
		/// </summary>
		/// <remarks>
		/// A value that is not lower than the stencil's row count is ignored.
		/// </remarks>
		public int SelectedRowOffset
		{
			get { return this.m_selectedRowOffset; }

			set
			{
				IStencil stencil = this.MenuComponent.Stencil;

				// Values at or above the stencil's RowCount are dropped and the old offset stays;
				// with 4 rows, 3 is kept and 4 is ignored. The stencil must not be null. Write
				// converts the value to a byte, so it must lie between 0 and 255 by then.
				if (value < stencil.RowCount)
				{
					this.m_selectedRowOffset = value;
				}
			}
		}
		
		/// <summary>
		/// Gets the memory object of the selected child menu item.
		/// </summary>
		[MonitorProperty("Menu Item", "Selected Child Item", false)]
		public virtual IMenuMemoryObject SelectedChildItemMemoryObject
		{
			get
			{
				if (this.SelectedChildItem == null)
				{
					return null;
				}
				else
				{
					return this.SelectedChildItem.MemoryObject;
				}
			}
		}
		
		/// <summary>
		///		Gets the virtual address of the selected child menu's virtual
		/// memory address.
		/// </summary>
		public int SelectedChildItemMemoryObjectVirtualAddress
		{
			get
			{
				if (this.IsReserved == false)
				{
					return -1;
				}

				// The menu type and the parent pointer precede the selected
				// child pointer.
				return this.VirtualAddress + 4;
			}
		}
		
		/// <summary>
		///		Gets the virtual address of the selected child menu index in
		/// virtual memory.
		/// </summary>
		public int SelectedRowOffsetVirtualAddress
		{
			get
			{
				if (this.IsReserved == false)
				{
					return -1;
				}

				// The selected row offset directly follows the selected child
				// pointer.
				return this.VirtualAddress + 7;
			}
		}

		/// <summary>
		///		Resets the submenu chosen item to force the default system.
		/// </summary>
		public void ResetSelectedChildItem()
		{
			// Clearing the field makes SelectedChildItem fall back to the first child. The row
			// offset goes through the setter, so resetting it to 0 is ignored when the stencil has
			// no rows.
			this.SelectedChildItem = null;
			this.SelectedRowOffset = 0;
		}
		
		/// <summary>
		/// Gets the number of children menus.
		/// </summary>
		/// <remarks>
		///	 Even if the real children count is always represented by a 16
		///	bit value, having maximum of 65 536 children menus would not
		///	ever be possible due to memory permissions.
		/// </remarks>
		public ushort ChildrenMenuItemsCount
		{
			get
			{
				// -1 means no override, so the live count of regular Items is used. Values are
				// clamped to 65535, so 70000 children are written as 65535.
				int childCount = (this.m_overridenChildrenCount == -1) ?
					this.MenuComponent.Items.Count : this.m_overridenChildrenCount;
				if (childCount > 0xFFFF)
				{
					childCount = 0xFFFF;
				}

				return (ushort)childCount;
			}

			set
			{
				// Once set, the override stays, since a ushort can never hold -1.
				this.m_overridenChildrenCount = value;
			}
		}
		
		/// <summary>
		/// Gets the default selected child items.
		/// </summary>
		private IMenuItem DefaultSelectedChildItem
		{
			get
			{
				if (this.MenuComponent.Items.Count > 0)
				{
					// The first regular child is the default selection; fast items are never
					// chosen here.
					return this.MenuComponent.Items[0];
				}
				else
				{
					return null;
				}
			}
		}
		
		/// <summary>
		///		Gets the collection of the children menu memory objects.
		/// </summary>
		[MonitorNodeCollection("Menu Items")]
		protected IMenuMemoryObject[] Items
		{
			get
			{
				// Both monitor collections are rebuilt on every read from the children's memory
				// objects.
				ArrayList items = new ArrayList(this.MenuComponent.Items.Count);

				foreach (IMenuItem menuItem in this.MenuComponent.Items)
				{
					items.Add(menuItem.MemoryObject);
				}

				return items.ToArray(typeof(IMenuMemoryObject)) as
					IMenuMemoryObject[];
			}
		}
		
		/// <summary>
		///		Gets the collection of the fast children menu memory objects.
		/// </summary>
		[MonitorNodeCollection("Alternate Menu Items", "Blue")]
		protected IMenuMemoryObject[] FastItems
		{
			get
			{
				ArrayList items = new ArrayList(this.MenuComponent.FastItems.Count);

				foreach (IMenuItem menuItem in this.MenuComponent.FastItems)
				{
					items.Add(menuItem.MemoryObject);
				}

				return items.ToArray(typeof(IMenuMemoryObject)) as IMenuMemoryObject[];
			}
		}

		/// <summary>
		///		Monitor action: builds the menu's items one level down with the
		/// builder its node names, as an open that failed does, and sends the
		/// changed pages.
		/// </summary>
		private void BuildForward(AtlantaMediaRemoteDevice mediaRemote)
		{
			lock (mediaRemote.SyncRoot)
			{
				if (!this.MenuComponent.IsParent)
				{
					(mediaRemote.MemoryBuilders[this.MenuComponent.Node] as MenuMemoryBuilder).BuildForward(this.MenuComponent, 1);
					mediaRemote.PhysicalMemoryManager.InvalidateDirtyPages();
				}
			}
		}

		/// <summary>
		///		Monitor action: removes the built items from memory and sends the
		/// changed pages.
		/// </summary>
		private void DeleteAllChildMenuItems(AtlantaMediaRemoteDevice mediaRemote)
		{
			lock (mediaRemote.SyncRoot)
			{
				this.MenuComponent.DeleteAllChildMenuItems(mediaRemote);
				mediaRemote.PhysicalMemoryManager.InvalidateDirtyPages();
			}
		}

		/// <summary>
		///		Monitor action: reads back from the remote the selected row
		/// offset byte, in the physical page that holds it, beside the PC's.
		/// </summary>
		private string ReadSelectedRowOffsetInPhysicalMemory(AtlantaMediaRemoteDevice mediaRemote)
		{
			int virtualAddress = this.SelectedRowOffsetVirtualAddress;
			IMemoryPage page = mediaRemote.PhysicalMemoryManager.FindPage(virtualAddress >> 8);
			if (page == null)
			{
				return string.Format("Selected row offset: page 0x{0:X04} is not in the remote, PC {1}", virtualAddress >> 8, this.SelectedRowOffset);
			}
			byte[] remoteByte = mediaRemote.AtlantaMediaRemote.ReadData(page.PhysicalBaseAddress, virtualAddress & 0xFF, 1);
			return string.Format("Selected row offset: remote {0}, PC {1}", remoteByte[0], this.SelectedRowOffset);
		}

		/// <summary>
		/// Selected menu item.
		/// </summary>
		private IMenuItem m_selectedChildItem;
		/// <summary>
		/// Selected row offset.
		/// </summary>
		private int m_selectedRowOffset;
		/// <summary>
		/// Overriden value of the children menu items count.
		/// </summary>
		private int m_overridenChildrenCount = -1;
	}
}

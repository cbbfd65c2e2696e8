/*
 * Lays out one leaf menu item in a virtual memory page as a 27-byte header followed by the item's
 * title bytes. Reserve has to run before Write. Reserve fixes m_attribute0LengthInVM, which both
 * Size and Write read, and reserves this object, its attribute objects and the first non-empty
 * binding list. Write fills the header with the type, neighbour and link pointers, stencil, index
 * and character map, then writes the title, ending it with an ellipsis byte when it was cut. Free
 * releases the attribute objects and a private binding list before the base release. The submenu
 * item type reuses this logic with a longer header.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	using System;
	using System.Diagnostics;
	using Calbelia.Collections;
	using Calbelia.StreamPoint.MediaPlayer.Core;
	using Calbelia.StreamPoint.Vmm;
	using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
	using Calbelia.StreamPoint.Vmm.Lm;
	using Calbelia.StreamPoint.MediaRemote.Resources;
	using Calbelia.StreamPoint.MediaRemote.Atlanta.SearchResources;
	using Calbelia.Diagnostics.Log;
	using Calbelia.StreamPoint.IO;
	using Calbelia.StreamPoint.IO.Atlanta;

	/// <summary>
	///		Provides a memory object type designed to be mapped on leaf menu
	/// items.
	/// </summary>
	/// <remarks>
	///		A leaf menu item memory object can have one or more attributes and
	/// one or more bindings.
	/// </remarks>
	[MonitorNode("Leaf Menu Item", Constants.MonitorImageIndexes.MenuItem)]
	[MonitorAction("Simulate User Action...", "SimulateUserAction")]
	internal class LeafMenuItemMemoryObject : MenuMemoryObject, ILeafMenuItemMemoryObject
	{
		/// <summary>
		/// Maximum log of the text visible on firmware.
		/// </summary>
		protected const int FirmwareMaxTextLength = 64;
		/// <summary>
		/// The value of the ... Ansi character.
		/// </summary>
		protected const byte HorizontalEllipsisAnsiCharacterCode = 0x85;
		/// <summary>
		/// Value of the offset of attribute 0 in virtual memory.
		/// </summary>
		private const int Attribute0OffsetValue = 27;

		/// <summary>
		///		Initializes a new instance of the <see cref="LeafMenuItemMemoryObject"/>
		///	class.
		/// </summary>
		protected LeafMenuItemMemoryObject()
		{
			return;
		}
		
		/// <summary>
		///		Initializes a new instance of the <see cref="LeafMenuItemMemoryObject"/>
		///	class.
		/// </summary>
		/// <param name="menuComponent">
		///		The menu component that will be represented by the new instance.
		///	</param>
		protected LeafMenuItemMemoryObject(IMenuBase menuComponent)
			:base(menuComponent)
		{
			// -1 marks the menu index as not overridden, so MenuIndex computes the position from
			// the parent's Items. The setter takes a ushort, so once an override is set the field
			// can't return to -1. The parameterless constructor does not run this line and leaves
			// the field at 0.
			this.m_overridenMenuIndex = -1;

			return;
		}

		/// <summary>
		///		Initializes a new instance of the <see cref="LeafMenuItemMemoryObject"/>
		///	class.
		/// </summary>
		/// <param name="menuItem">
		///		The menu item that will be represented by the new instance.
		///	</param>
		protected LeafMenuItemMemoryObject(IMenuItem menuItem)
			:this((IMenuBase)menuItem)
		{
			return;
		}
		
		/// <summary>
		///		Initializes a new instance of the <see cref="LeafMenuItemMemoryObject"/>
		///	class.
		/// </summary>
		/// <param name="leafMenuItem">
		///		The menu item that will be represented by the new instance.
		///	</param>
		public LeafMenuItemMemoryObject(ILeafMenuItem leafMenuItem)
			:this((IMenuItem)leafMenuItem)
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
			// Shows the title (attribute 0) as read through Attribute0, so an item with no
			// attributes prints an empty title.
			return string.Format("[Leaf Menu Item: '{0}']", this.Attribute0);
		}
		
		/// <summary>
		/// Gets the size of the object in virtual memory.
		/// </summary>
		/// <value>
		/// The size of the object in bytes.
		/// </value>
		/// <remarks>
		///		This method calculates the size required to store the menu item 
		/// by adding the size of a menu to the length required to store the
		/// title of the menu.
		/// </remarks>
		public override int Size
		{
			// The header length plus the title length fixed by Reserve: a 7-byte title gives 27 +
			// 7 = 34 bytes. The submenu type returns 33 from Attribute0Offset, so the same sum
			// gives 33 + 7 = 40 there. Before Reserve runs the title length is 0 and Size is just
			// the header.
			get { return this.Attribute0Offset + this.m_attribute0LengthInVM; }
		}

		/// <summary>
		///		Returns a set of memory pages that contains hard links to
		/// the memory object.
		/// </summary>
		public override Set Pages
		{
			get
			{
				// Stays empty while the object is unmapped. Once mapped, it collects this object's
				// page, the pages of the attribute objects and the pages of the first non-empty
				// binding list, which are the targets of this object's attribute and binding
				// pointers.
				Set pages = new Set();

				if (this.IsMapped)
				{
					pages.Add(this.Pointer.Page);
					pages.Add(this.MenuComponent.Attributes.MemoryObjects.Pages);

					IBindingList bindings = this.MenuComponent.Bindings;
						
					if (bindings != null)
					{
						// Only the first non-empty binding list counts, matching the list that
						// Reserve reserves and FirstBindingMemoryObject points into.
						IBindingList firstNotEmptyBindingList =
							bindings.FirstNotEmptyBindingList;

						if (firstNotEmptyBindingList != null)
						{
							pages.Add(
								firstNotEmptyBindingList.MemoryObjects.Pages);
						}
					}
				}

				return pages;
			}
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
			// Attribute 0 is the title and must hold a string. Its size is counted in bytes of
			// Encoding.Default, the system ANSI code page on .NET Framework, which is the same
			// encoding Write uses, so the byte counts agree.
			string text = firstAttribute.Value as string;
			int characterCount = System.Text.Encoding.Default.GetByteCount(text);
			
			// Add one character to the calculated count to take into
			// account an eventual check mark, as it would be sent by the
			// firmware when asking for the title of a checkable menu
			// item. If this menu item is checkable, no characters
			// composing the menu item title will be lost by not sending
			// an additional character, as the check mark might not need
			// to be sent to the remote control.
			if (this.MenuComponent.Checkable == true)
			{
				// For example, a 10-byte checkable title needs 11 bytes. A 70-byte one needs 71,
				// which the cap below reduces to 64.
				++characterCount;
			}

			// At most, this implementation will reserve a length that is
			// sufficient to store the title of the menu item and a check mark.
			this.m_attribute0LengthInVM = Math.Min(characterCount,
				FirmwareMaxTextLength);
			
			// Reserve space for this memory object.
			virtualMemory.Reserve(this, priority);
			
			// Reserve space in virtual memory for the attribute memory object.
			this.MenuComponent.Attributes.MemoryObjects.Reserve(
				virtualMemory, priority);
			
			// Reserve space in virtual memory for the binding memory object.
			IBindingList bindings = this.MenuComponent.Bindings;
						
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

			// m_attribute0LengthInVM is set before this object is handed to virtualMemory.Reserve,
			// so Size already includes the title at that point. Attributes are reserved next. A
			// binding list that is already reserved, for instance because another item reached it
			// first, is not reserved again.
			return;
		}

		/// <summary>
		///		Writes the value of the memory blocks included in the memory
		/// object in virtual memory.
		/// </summary>
		public override void Write()
		{
			// Header layout: byte 0 is the type, 2 for a leaf. Three-byte pointers follow at 1
			// (parent), 4 (previous), 7 (next), 10 and 13 (always null), 16 (first binding) and 19
			// (first attribute). The stencil id is at 22, the index at 23-24, the character map at
			// 25, the title length at 26 and the title from 27.
			IMemoryPage page = this.Pointer.Page;

			// Write the menu type (leaf menu item) at offset 0.
			page.Write(this, 0, Atlanta.Key.NonContinuationType.LeafMenuItem);

			// Write the pointer to the parent menu at offset 1.
			page.Write(this, 1, this.ParentMenuMemoryObject.Pointer);
			
			//Write the pointer to the previous item menu memory object at offset 4.
			IMenuMemoryObject previousItemMenuMemoryObject =
				this.OverridenPreviousItemMemoryObject != null
				? this.OverridenPreviousItemMemoryObject
				: this.PreviousItemMemoryObject;
			// An overridden neighbour takes precedence over the computed one. With neither, a null
			// pointer is written. The same rule applies to the next pointer below.
			page.Write(this, 4, previousItemMenuMemoryObject != null ?
				previousItemMenuMemoryObject.Pointer : Pointer.Null);
			
			// Write the pointer to the next item menu memory object at offset 7.
			IMenuMemoryObject nextItemMenuMemoryObject =
				this.OverridenNextItemMemoryObject != null
				? this.OverridenNextItemMemoryObject
				: this.NextItemMemoryObject;
			page.Write(this, 7, nextItemMenuMemoryObject != null ?
				nextItemMenuMemoryObject.Pointer : Pointer.Null);
			
			// Write the pointer to the first child menu item memory object at offset 10.
			// (MUST BE NULL FOR LEAF MENU ITEM).
			page.Write( this, 10, Pointer.Null );

			// Write the pointer to the selected child menu item memory object at offset 13.
			// (MUST BE NULL FOR LEAF MENU ITEM).
			page.Write( this, 13, Pointer.Null );

			//Write the pointer to the first bindiong memory object at offset 16.
			page.Write(this, 16, this.FirstBindingMemoryObject != null ?
				this.FirstBindingMemoryObject.Pointer : Pointer.Null);
			
			// Write the pointer to the first attribute memory object at offset 19.
			page.Write(this, 19, this.FirstAttributeMemoryObject != null ?
				this.FirstAttributeMemoryObject.Pointer : Pointer.Null);

			// Write the stencil ID at offset 22, the menu item index at
			// offset 23 and the character map index at offset 25.
			ushort menuIndex = this.MenuIndex;
			
			// With no character map, index 0 is written. Convert.ToByte throws OverflowException
			// for an index outside 0 to 255 rather than truncating it.
			ICharacterMapResource characterMap = this.MenuComponent.CharacterMap;
			byte characterMapIndex = Convert.ToByte(characterMap != null
				? characterMap.Index : 0);
			
			// The menu index is written high byte first: index 300 (0x012C) becomes 0x01 at offset
			// 23 and 0x2C at offset 24, the address that MenuIndexVirtualAddress reports.
			page.Write(this, 22,
				this.StencilId,
				Convert.ToByte(menuIndex >> 8),
				Convert.ToByte(menuIndex & 0x00ff),
				characterMapIndex);

			byte[] firstAttribute;

			// The length is 0 when Reserve found an empty title on a non-checkable item, or when
			// Reserve has not run. In that case only a zero length byte is written.
			if (this.m_attribute0LengthInVM > 0)
			{
				// Write the text of the attribute 0, that will be first displayed
				// by the firmware, at offset 27.

				IAttribute attribute0 = this.MenuComponent.Attributes[0];
				
				Debug.Assert(attribute0 != null);

				string attribute0Text = attribute0.Value as string;

				// Write through a temporary byte array, which will have the 
				// desired final length.
				firstAttribute = new byte[this.m_attribute0LengthInVM];

				// A checkable title starts with a check mark byte. That byte is the item's
				// CheckMark when checked, or Constants.Icons.None when not, and the text follows
				// from index 1 with one byte less room.
				if (this.MenuComponent.Checkable == true)
				{
					firstAttribute[0] = this.MenuComponent.Checked ?
						this.MenuComponent.CheckMark : Constants.Icons.None;

					byte[] firstAttributeTextBytes =
						System.Text.Encoding.Default.GetBytes(attribute0Text);

					// Copies exactly length - 1 bytes, so the text must still have at least that
					// many bytes. A 10-byte title reserved as 11 copies all 10 bytes; a 70-byte
					// title reserved as 64 copies its first 63 bytes.
					Array.Copy(firstAttributeTextBytes, 0, firstAttribute, 1,
						this.m_attribute0LengthInVM - 1);
					
					// Only a cut title gets the ellipsis, which overwrites its last kept byte. In
					// the 70-byte example the result is the check mark, 62 text bytes and the
					// ellipsis at index 63.
					if (firstAttributeTextBytes.Length >
						this.m_attribute0LengthInVM - 1)
					{
						firstAttribute[this.m_attribute0LengthInVM - 1] =
							HorizontalEllipsisAnsiCharacterCode;
					}
				}
				else
				{
					byte[] firstAttributeTextBytes =
						System.Text.Encoding.Default.GetBytes(attribute0Text);

					// Without a check mark the whole reserved length holds text. A 70-byte title
					// keeps its first 63 bytes, and the ellipsis goes at index 63.
					Array.Copy(firstAttributeTextBytes, 0, firstAttribute, 0,
						this.m_attribute0LengthInVM);

					if (firstAttributeTextBytes.Length > this.m_attribute0LengthInVM)
					{
						firstAttribute[this.m_attribute0LengthInVM - 1] =
							HorizontalEllipsisAnsiCharacterCode;
					}
				}
			}
			else
			{
				firstAttribute = new byte[0];
			}

			// The title length is stored at 26, just before the title. Reserve caps it at 64, so
			// the conversion to a byte cannot overflow.
			page.Write( this, 26, Convert.ToByte(firstAttribute.Length) );
			page.Write( this, Attribute0OffsetValue, firstAttribute );
			
			return;
		}

		/// <summary>
		///		Frees the memory object and all associated memory objects.
		/// </summary>
		public override void Free()
		{
			// Free menu item attributes memory object.
			IAttributeList attributes = this.MenuComponent.Attributes;

			// Only attribute objects that are currently reserved are freed.
			if (attributes.MemoryObjects.IsReserved == true)
			{
				attributes.MemoryObjects.Free();
			}

			// Free menu item bindings memory object. If it was generated for
			// this menu item (and is then private to it), free it.
			IBindingList bindings = this.MenuComponent.Bindings;

			// A binding list that is not private to this item is left reserved, because other
			// items can still point to it.
			if (bindings != null && bindings.IsPrivate == true)
			{
				bindings.MemoryObjects.Free();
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
					// -1 stands for "no address": offsets into the object exist only once it is
					// reserved. The same rule holds for the other address properties here.
					return -1;
				}

				// The menu type and the parent pointer precede the previous
				// item pointer.
				return this.VirtualAddress + 4;
			}
		}
		
		/// <summary>
		///		Gets the virtual address to use to reference the pointer to
		/// the next item on this menu item's parent memory object.
		/// </summary>
		public override int NextItemPointerVirtualAddress
		{
			get
			{
				if (this.IsReserved == false)
				{
					return -1;
				}

				// The menu type, the parent pointer and the previous item
				// pointer precede the next item pointer.
				return this.VirtualAddress + 7;
			}
		}

		/// <summary>
		/// Gets the offset of the first attribute in the memory object.
		/// </summary>
		protected override int Attribute0Offset
		{
			// The leaf title starts at 27. Size adds the title length to whichever value an
			// override returns.
			get { return Attribute0OffsetValue; }
		}
		
		/// <summary>
		///		Gets the memory object of the parent menu.
		/// </summary>
		public virtual IMenuMemoryObject ParentMenuMemoryObject
		{
			get
			{
				IMenuItem selecteMenuItem = this.MenuComponent as IMenuItem;

				// Requires the component to be an IMenuItem with a non-null Parent. Write stores
				// this object's pointer at offset 1 without testing it for null.
				return selecteMenuItem.Parent.MemoryObject;
			}
		}

		/// <summary>
		///		Gets the identifier of the stencil mapped on this leaf menu item.
		/// </summary>
		public byte StencilId
		{
			get
			{
				IStencil stencil = this.MenuComponent.Stencil;
				// Without a stencil, 0 is written. An index above 255 makes Convert.ToByte throw.
				return Convert.ToByte(stencil != null ? stencil.Index : 0);
			}
		}
		
		/// <summary>
		///		Gets the index of the menu item on its parent menu.
		/// </summary>
		[MonitorProperty("Menu Item", "Menu Index", false)]
		public virtual ushort MenuIndex
		{
			get
			{
				int menuItemIndex;

				// An index set through the setter takes precedence over the item's position in its
				// parent.
				if (this.m_overridenMenuIndex != -1)
				{
					menuItemIndex = this.m_overridenMenuIndex;
				}
				else
				{
					IMenuItem selecteMenuItem = this.MenuComponent as IMenuItem;

					// The position is counted among the parent's regular Items only; fast items
					// are not counted.
					menuItemIndex = selecteMenuItem.Parent.Items.IndexOf(
						this.MenuComponent as IMenuItem);
				}
				
				// Potentially stored value is 16 bits long. Make sure that the
				// index can fit on 16 bits and only return a 16 bits value.
				if (menuItemIndex > 0xFFFF)
				{
					// Clamped so the value fits the two index bytes in the header; 70000 becomes
					// 65535.
					return 0xFFFF;
				}
				else
				{
					return (ushort)menuItemIndex;
				}
			}

			set
			{
				// The ushort value is widened to int. Any set value, including 0, switches the
				// override on for good.
				this.m_overridenMenuIndex = value;
			}
		}
		
		/// <summary>
		///		Gets the virtual address of the menu's unique identifier in
		/// virtual memory.
		/// </summary>
		public virtual int MenuIndexVirtualAddress
		{
			get
			{
				if (this.IsReserved == false)
				{
					// Offset 23 holds the index's high byte; the stencil id at 22 precedes it.
					return -1;
				}

				// The menu index directly follows the stencil id, at offset 23.
				return this.VirtualAddress + 23;
			}
		}
		
		/// <summary>
		///		Gets the memory object associated to the first binding of the
		/// menu item.
		/// </summary>
		[MonitorProperty("Menu Item", "First Binding", false)]
		public IBindingMemoryObject FirstBindingMemoryObject
		{
			get
			{
				IBindingList bindings = this.MenuComponent.Bindings;

				if (bindings != null)
				{
					// The binding pointer in the header refers to the memory object of the first
					// binding in the first non-empty list. With no bindings, or only empty lists,
					// it is null.
					IBindingList firstNotEmptyBindingList =
						bindings.FirstNotEmptyBindingList;

					if (firstNotEmptyBindingList == null)
					{
						return null;
					}

					return firstNotEmptyBindingList[0].MemoryObject;
				}
				else
				{
					return null;
				}
			}
		}
		
		/// <summary>
		///		Gets the memory object associated to the first attribute of the
		/// menu item.
		/// </summary>
		[MonitorProperty("Menu Item", "First Attribute", false)]
		public virtual IAttributeMemoryObject FirstAttributeMemoryObject
		{
			get
			{
				// Since attribute 0 is visible in the Virtual Memory Monitor, it is
				// listed in the list of attributes of the menu item. This property 
				// must hide the existance of this attribute and return the second
				// attribute instead, which representation is inside the device's
				// firmware.
				if (this.MenuComponent.Attributes.Count > 1)
				{
					// With attributes [title, x] this returns the memory object of x. With only
					// the title it returns null, and the header's attribute pointer is written as
					// null.
					return this.MenuComponent.Attributes[1].MemoryObject;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		///		Gets the collection of the memory objects attached to this 
		/// memory object.
		/// </summary>
		[MonitorNodeCollection("Attached Objects")]
		protected IMemoryBlock[] AttachedObjects
		{
			get
			{
				// Fixed three slots for the monitor view: character map, first attribute and first
				// binding. Any of them can be null.
				IMemoryBlock[] attachedMemoryObjects = new IMemoryBlock[3];

				ICharacterMapResource characterMap = this.MenuComponent.CharacterMap;

				attachedMemoryObjects[0] = characterMap != null ? characterMap.MemoryObject : null;
				attachedMemoryObjects[1] = this.FirstAttributeMemoryObject;
				attachedMemoryObjects[2] = this.FirstBindingMemoryObject;

				return attachedMemoryObjects;
			}
		}
		
		/// <summary>
		///		Gets the value of the first attribute on the menu.
		/// </summary>
		[MonitorProperty("Menu Item", "Attribute0", false)]
		public string Attribute0
		{
			get
			{
				if (this.MenuComponent.Attributes.Count > 0)
				{
					// Uses ToString, so unlike Reserve and Write, which need a string title, this
					// also accepts non-string values.
					return this.MenuComponent.Attributes[0].Value.ToString();
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		///		Gets the string representation of the menu item's query.
		/// </summary>
		[MonitorProperty("Source Item", "Query", false)]
		public string Query
		{
			get
			{
				if (this.MenuComponent.Query == null)
				{
					return string.Empty;
				}
				else
				{
					return this.MenuComponent.Query.ToString();
				}
			}
		}
		
		/// <summary>
		///		Gets the string representation of the menu item's media item.
		/// </summary>
		[MonitorProperty("Source Item", "MediaItem", false)]
		public string Properties
		{
			get
			{
				if (this.MenuComponent.MediaItem == null)
				{
					return string.Empty;
				}
				else
				{
					return  this.MenuComponent.MediaItem.ToString();
				}
			}
		}
		
		/// <summary>
		///		Gets the menu item's switch group string representation.
		/// </summary>
		[MonitorProperty("Menu Item", "Menu Switch Group", false)]
		public string MenuSwitchGroup
		{
			get { return this.MenuComponent.SwitchGroup; }
		}
		
		/// <summary>
		///		Gets the menu item's switch branch string representation.
		/// </summary>
		[MonitorProperty("Menu Item", "Menu Switch Branch", false)]
		public string MenuSwitchBranch
		{
			get { return this.MenuComponent.SwitchBranch; }
		}

		/// <summary>
		/// Gets a boolean indicating if the leaf menu item is checked.
		/// </summary>
		[MonitorProperty("Menu Item", "Checked", false)]
		public bool Checked
		{
			get { return this.MenuComponent.Checked; }
		}

		/// <summary>
		///		Monitor action: the remote does an action of the Actions
		/// dictionary on this item, as if the user had done it. An action that
		/// sends a command to the PC takes the path of the remote's command
		/// packet; the remote's own actions never reach the PC.
		/// </summary>
		private void SimulateUserAction(AtlantaMediaRemoteDevice mediaRemote, string actionName)
		{
			byte[] action = (mediaRemote.Dictionaries[Constants.Dictionaries.Actions] as INameByteArrayCollection)[actionName];
			if (action == null || action.Length != 2)
			{
				throw new ArgumentException(string.Format("'{0}' is not an action that the remote sends to the PC", actionName));
			}
			int virtualAddress = this.VirtualAddress;
			EventReceiver.Get(mediaRemote.AtlantaMediaRemote).Raise((int)IAtlantaMediaRemoteEvents.SendEvent,
				new EventReceivedArgs((int)IAtlantaMediaRemoteEvents.SendEvent, new byte[] {
					(byte)SendEventToken.PcCommandToForeground, action[1],
					(byte)(virtualAddress >> 16), (byte)(virtualAddress >> 8), (byte)virtualAddress }));
		}

		/// <summary>
		///		Number of bytes reserved for the first menu item attribute in
		/// virtual memory.
		/// </summary>
		protected int m_attribute0LengthInVM;

		/// <summary>
		/// Overriden value for the menu index member.
		/// </summary>
		private int m_overridenMenuIndex;
	}
}

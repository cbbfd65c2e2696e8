/*
 * Device-memory block for one key binding, chained to the next binding by a pointer. Size and
 * Write walk the binding's actions in the same order and use the same arithmetic. Any change to
 * one must be matched in the other, or the terminator will land outside the reserved space.
 */
using System;
using System.ComponentModel;
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	// Memory structure for Atlanta
	// --------
	// 0: hardware event
	// 1-3: next binding
	// 4-*: chain of actions
	[MonitorNode( "Binding", Constants.MonitorImageIndexes.Binding )]
	internal sealed class BindingMemoryObject : MemoryBlock, IBindingMemoryObject
	{
		private IBinding m_binding;
		private IBindingMemoryObject m_next;

		private BindingMemoryObject()
		{
		}

		public BindingMemoryObject( IBinding binding )
		{
			m_binding = binding;
		}

		public override string ToString()
		{
			return Binding.ToString();
		}

		override public int Size
		{
			get
			{
				// Worked size: two actions, one with 2 parameter bytes and one with none, give 4 +
				// 3 + 1 + 1 = 9 bytes; a binding with no actions gives 5.
				int size = 4;
                foreach ( Action action in Binding.Actions )
				{
					size += 1 + action.Parameters.Length;
				}
				size = size + 1; // 0 byte is the terminator
				return size;
			}
		}

		override public void Write()
		{
			IMemoryPage page = Pointer.Page;
			page.Write( this, 0, Binding.HardwareEvent );
			// The last binding in a chain writes the null pointer at offsets 1 to 3.
			page.Write( this, 1, (byte[])(NextMemoryObject != null ? NextMemoryObject.Pointer : Pointer.Null ) );
			int offset = 4;
            foreach ( Action action in Binding.Actions )
			{
				page.Write( this, offset, action.Code );
				page.Write( this, offset + 1, action.Parameters );
				// Each action takes one code byte followed by its parameter bytes, matching the
				// count in Size.
				offset += 1 + action.Parameters.Length;
			}
			page.Write( this, offset, (byte)0 ); // terminator
		}

		[ReadOnly(true), MonitorProperty("Misc.", false)]
		public IBinding Binding
		{
			get { return m_binding; }
		}

		[MonitorProperty("Misc.", "Next Binding", false), MonitorNode("Next Binding", Constants.MonitorImageIndexes.Binding ), ReadOnly(true)]
		public IBindingMemoryObject NextMemoryObject
		{
			get { return m_next; }
			set { m_next = value; }
		}
	}
}

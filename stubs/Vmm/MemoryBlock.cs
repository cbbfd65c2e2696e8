// Stand-in for the maker's Calbelia.StreamPoint.Vmm library: objects that live in virtual memory.
using Calbelia.Collections;

namespace Calbelia.StreamPoint.Vmm
{
	/// <summary>Something stored in virtual memory.</summary>
	public interface IMemoryObject
	{
		/// <summary>The pages (<see cref="IMemoryPage"/>) the object needs.</summary>
		Set Pages { get; }

		bool IsReserved { get; }

		void Reserve(IVirtualMemoryManagement virtualMemory, int priority);

		void Free();
	}

	/// <summary>A run of bytes at one address of a virtual page.</summary>
	public interface IMemoryBlock : IMemoryObject
	{
		int Size { get; }

		Pointer Pointer { get; set; }

		int VirtualAddress { get; }

		/// <summary>Whether the block has an address.</summary>
		bool IsMapped { get; }

		int GetMinSizeToAllocate(IVirtualMemoryManagement virtualMemory);

		/// <summary>Writes the block's bytes into its page (see <see cref="IMemoryPage.Write"/>).</summary>
		void Write();

		/// <summary>Marks the block's page as changed.</summary>
		void MarkDirty();
	}

	/// <summary>
	/// Base of the memory objects: keeps the pointer and does the default reservation and release.
	/// </summary>
	public abstract class MemoryBlock : IMemoryBlock
	{
		private Pointer m_pointer = Pointer.Null;

		public abstract int Size { get; }

		public abstract void Write();

		/// <summary>Setting it only places the block; <see cref="IMemoryPage.Reserve"/> registers it.</summary>
		public Pointer Pointer
		{
			get { return m_pointer; }
			set { m_pointer = value ?? Pointer.Null; }
		}

		public int VirtualAddress
		{
			get { return m_pointer.VirtualAddress; }
		}

		public bool IsMapped
		{
			get { return !m_pointer.IsNull; }
		}

		public bool IsReserved
		{
			get { return IsMapped && m_pointer.Page.MemoryBlocks.Contains(this); }
		}

		/// <summary>The block's own page when mapped.</summary>
		public virtual Set Pages
		{
			get
			{
				Set pages = new Set();
				if (IsMapped)
				{
					pages.Add(m_pointer.Page);
				}
				return pages;
			}
		}

		public virtual int GetMinSizeToAllocate(IVirtualMemoryManagement virtualMemory)
		{
			return Size;
		}

		public virtual void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
		{
			virtualMemory.Reserve(this, priority);
		}

		/// <summary>Unregisters the block and releases the bytes allocated at its address.</summary>
		public virtual void Free()
		{
			if (IsMapped)
			{
				m_pointer.Page.Free(this);
			}
			m_pointer = Pointer.Null;
		}

		public void MarkDirty()
		{
			if (IsMapped)
			{
				m_pointer.Page.MarkDirty();
			}
		}
	}
}

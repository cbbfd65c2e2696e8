// Stand-in for the maker's Calbelia.StreamPoint.Vmm library: a virtual page, its allocations, its blocks and its byte image.
using System;
using System.Collections;
using System.Collections.Generic;
using Calbelia.StreamPoint.Vmm.Lm;

namespace Calbelia.StreamPoint.Vmm
{
	/// <summary>Where a page is.</summary>
	public enum MemoryState
	{
		/// <summary>Nothing allocated in the page.</summary>
		Free,
		/// <summary>The page exists only on the PC.</summary>
		Reserved,
		/// <summary>The device holds the page in a physical page.</summary>
		Committed
	}

	/// <summary>A page of virtual memory.</summary>
	public interface IMemoryPage
	{
		/// <summary>The page number (the upper 16 bits of its addresses).</summary>
		int VirtualBaseAddress { get; }

		/// <summary>The physical page holding it, -1 unless <see cref="MemoryState.Committed"/>.</summary>
		int PhysicalBaseAddress { get; }

		int Priority { get; }

		/// <summary>Page size in bytes.</summary>
		int Size { get; }

		MemoryState MemoryState { get; }

		/// <summary>The blocks registered in the page, in offset order.</summary>
		MemoryBlockCollection MemoryBlocks { get; }

		/// <summary>Registers a block whose pointer is already in this page.</summary>
		void Reserve(IMemoryBlock block);

		/// <summary>Unregisters a block and releases the allocation that starts at its offset.</summary>
		void Free(IMemoryBlock block);

		void MarkDirty();

		/// <summary>Writes bytes at <paramref name="offset"/> from the start of <paramref name="block"/>.</summary>
		void Write(IMemoryBlock block, int offset, params byte[] data);
	}

	internal sealed class MemoryPage : IMemoryPage
	{
		private readonly int m_virtualBaseAddress;
		private readonly int m_size;
		private int m_priority;
		private int m_physicalBaseAddress = -1;
		private bool m_committed;
		private bool m_dirty;
		private byte[] m_content;
		/// <summary>Allocated ranges: offset to length, ordered by offset.</summary>
		private readonly SortedList<int, int> m_allocations = new SortedList<int, int>();
		private readonly MemoryBlockCollection m_blocks = new MemoryBlockCollection();

		public MemoryPage(int virtualBaseAddress, int size, int priority)
		{
			m_virtualBaseAddress = virtualBaseAddress;
			m_size = size;
			m_priority = priority;
			m_content = new byte[size];
		}

		public int VirtualBaseAddress
		{
			get { return m_virtualBaseAddress; }
		}

		public int PhysicalBaseAddress
		{
			get { return m_physicalBaseAddress; }
		}

		public int Priority
		{
			get { return m_priority; }
		}

		public int Size
		{
			get { return m_size; }
		}

		public MemoryState MemoryState
		{
			get
			{
				if (m_committed)
				{
					return MemoryState.Committed;
				}
				return IsEmpty ? MemoryState.Free : MemoryState.Reserved;
			}
		}

		/// <summary>Whether the content changed since the device got the page.</summary>
		public bool IsDirty
		{
			get { return m_dirty; }
		}

		public MemoryBlockCollection MemoryBlocks
		{
			get { return m_blocks; }
		}

		/// <summary>Order in which the page was last loaded, for the default page replacement.</summary>
		internal long LoadSequence;

		internal bool IsEmpty
		{
			get { return m_allocations.Count == 0 && m_blocks.Count == 0; }
		}

		/// <summary>Gives the page to another priority; only while it is empty.</summary>
		internal void SetPriority(int priority)
		{
			m_priority = priority;
		}

		/// <summary>First-fit allocation of <paramref name="size"/> bytes; -1 when they do not fit.</summary>
		internal int Allocate(int size)
		{
			// An empty allocation still takes a byte, so that every allocation has its own offset.
			size = Math.Max(size, 1);
			int offset = 0;
			foreach (KeyValuePair<int, int> allocation in m_allocations)
			{
				if (allocation.Key - offset >= size)
				{
					break;
				}
				offset = Math.Max(offset, allocation.Key + allocation.Value);
			}
			if (m_size - offset < size)
			{
				return -1;
			}
			m_allocations.Add(offset, size);
			Changed();
			return offset;
		}

		internal void Commit(int physicalBaseAddress)
		{
			m_physicalBaseAddress = physicalBaseAddress;
			m_committed = true;
			m_dirty = false;
		}

		internal void Decommit()
		{
			m_physicalBaseAddress = -1;
			m_committed = false;
			m_dirty = false;
		}

		public void Reserve(IMemoryBlock block)
		{
			if (block.Pointer.Page != this)
			{
				throw new ArgumentException("The block is not placed in this page.", "block");
			}
			if (m_blocks.Add(block))
			{
				Changed();
			}
		}

		public void Free(IMemoryBlock block)
		{
			if (block.Pointer.Page != this)
			{
				return;
			}
			bool changed = m_blocks.Remove(block);
			changed |= m_allocations.Remove(block.Pointer.Offset);
			if (changed)
			{
				Changed();
			}
		}

		public void MarkDirty()
		{
			m_dirty = true;
		}

		public void Write(IMemoryBlock block, int offset, params byte[] data)
		{
			int start = block.Pointer.Offset + offset;
			if (block.Pointer.Page != this || offset < 0 || start + data.Length > m_size)
			{
				throw new ArgumentOutOfRangeException("offset", offset,
					string.Format("Write of {0} bytes for {1} does not fit in page 0x{2:X04}.", data.Length, block, m_virtualBaseAddress));
			}
			Array.Copy(data, 0, m_content, start, data.Length);
		}

		/// <summary>Builds the page image from the Write of every block.</summary>
		public byte[] GetContent()
		{
			m_content = new byte[m_size];
			foreach (IMemoryBlock block in m_blocks.ToArray())
			{
				block.Write();
			}
			return (byte[])m_content.Clone();
		}

		/// <summary>A change to a page the device holds makes the device's copy stale.</summary>
		private void Changed()
		{
			if (m_committed)
			{
				m_dirty = true;
			}
		}

		public override string ToString()
		{
			return string.Format("[Page 0x{0:X04}: {1}, Priority={2}, Physical={3}, Blocks={4}]",
				m_virtualBaseAddress, MemoryState, m_priority, m_physicalBaseAddress, m_blocks.Count);
		}
	}
}

namespace Calbelia.StreamPoint.Vmm.Lm
{
	/// <summary>The blocks of a page, in offset order.</summary>
	public sealed class MemoryBlockCollection : IEnumerable
	{
		private readonly List<IMemoryBlock> m_blocks = new List<IMemoryBlock>();

		public int Count
		{
			get { return m_blocks.Count; }
		}

		public bool Contains(IMemoryBlock block)
		{
			return m_blocks.Contains(block);
		}

		/// <summary>The block whose bytes cover <paramref name="offset"/>, or null.</summary>
		public IMemoryBlock GetFromOffset(int offset)
		{
			foreach (IMemoryBlock block in m_blocks)
			{
				int start = block.Pointer.Offset;
				if (offset >= start && offset < start + block.Size)
				{
					return block;
				}
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_blocks.GetEnumerator();
		}

		internal IMemoryBlock[] ToArray()
		{
			return m_blocks.ToArray();
		}

		internal bool Add(IMemoryBlock block)
		{
			if (m_blocks.Contains(block))
			{
				return false;
			}
			int index = 0;
			while (index < m_blocks.Count && m_blocks[index].Pointer.Offset <= block.Pointer.Offset)
			{
				index++;
			}
			m_blocks.Insert(index, block);
			return true;
		}

		internal bool Remove(IMemoryBlock block)
		{
			return m_blocks.Remove(block);
		}
	}
}

// Stand-in for the maker's Calbelia.StreamPoint.Vmm library: allocates memory objects to virtual pages and answers page faults.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calbelia.StreamPoint.Vmm
{
	/// <summary>Signals a page fault for a page the device already holds.</summary>
	public delegate void PageFaultAlreadyProcessedDelegate(int virtualBaseAddress);

	/// <summary>Virtual memory as the memory objects and the device see it.</summary>
	public interface IVirtualMemoryManagement
	{
		/// <summary>The one lock of the whole memory (the physical memory object).</summary>
		object SyncRoot { get; }

		int PageSize { get; }

		IPhysicalMemory PhysicalMemory { get; }

		/// <summary>All virtual pages, by virtual base address.</summary>
		ICollection Pages { get; }

		/// <summary>Allocates <paramref name="size"/> bytes in a page of <paramref name="priority"/>.</summary>
		Pointer Allocate(int priority, int size);

		/// <summary>Allocates the block's size, places the block there and registers it.</summary>
		void Reserve(IMemoryBlock block, int priority);

		/// <summary>The virtual page with this base address, or null.</summary>
		IMemoryPage GetPage(int virtualBaseAddress);

		/// <summary>Loads the page into the device; false when nothing was loaded.</summary>
		bool ProcessPageFault(int virtualBaseAddress);
	}

	/// <summary>
	/// Pages numbered 0, 1, 2 … each holding objects of one priority; page faults load a page into
	/// a free physical page or over the page chosen by <see cref="GetPageToOverwrite"/>.
	/// </summary>
	public class VirtualMemoryManager : IVirtualMemoryManagement
	{
		private static readonly Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		private readonly PhysicalMemory m_physicalMemory;
		private readonly int m_pageMaxCount;
		private readonly int m_pageSize;
		private readonly List<MemoryPage> m_pages = new List<MemoryPage>();

		/// <param name="physicalMemory">A <see cref="Vmm.PhysicalMemory"/>.</param>
		/// <param name="pageMaxCount">Greatest number of virtual pages.</param>
		/// <param name="pageSize">Page size, at most 256 (one offset byte).</param>
		public VirtualMemoryManager(IPhysicalMemory physicalMemory, int pageMaxCount, int pageSize)
		{
			if (pageSize <= 0 || pageSize > 256)
			{
				throw new ArgumentOutOfRangeException("pageSize", pageSize, "Page size must be 1 to 256.");
			}
			m_physicalMemory = (PhysicalMemory)physicalMemory;
			m_pageMaxCount = Math.Min(pageMaxCount, 0x10000);
			m_pageSize = pageSize;
		}

		public object SyncRoot
		{
			get { return m_physicalMemory; }
		}

		public int PageSize
		{
			get { return m_pageSize; }
		}

		public IPhysicalMemory PhysicalMemory
		{
			get { return m_physicalMemory; }
		}

		public ICollection Pages
		{
			get
			{
				lock (SyncRoot)
				{
					return m_pages.ToArray();
				}
			}
		}

		public Pointer Allocate(int priority, int size)
		{
			if (size > m_pageSize)
			{
				throw new ArgumentOutOfRangeException("size", size, "Allocation is larger than a page.");
			}
			lock (SyncRoot)
			{
				// First a page of the same priority, then an empty page, then a new page.
				foreach (MemoryPage page in m_pages)
				{
					if (page.Priority == priority && !page.IsEmpty)
					{
						int offset = page.Allocate(size);
						if (offset >= 0)
						{
							return Pointer.Create(page, offset);
						}
					}
				}
				foreach (MemoryPage page in m_pages)
				{
					if (page.IsEmpty)
					{
						page.SetPriority(priority);
						return Pointer.Create(page, page.Allocate(size));
					}
				}
				if (m_pages.Count >= m_pageMaxCount)
				{
					throw new InvalidOperationException(string.Format("Virtual memory is full ({0} pages).", m_pageMaxCount));
				}
				MemoryPage newPage = new MemoryPage(m_pages.Count, m_pageSize, priority);
				m_pages.Add(newPage);
				return Pointer.Create(newPage, newPage.Allocate(size));
			}
		}

		public void Reserve(IMemoryBlock block, int priority)
		{
			lock (SyncRoot)
			{
				if (block.IsReserved)
				{
					return;
				}
				block.Pointer = Allocate(priority, block.Size);
				block.Pointer.Page.Reserve(block);
			}
		}

		public IMemoryPage GetPage(int virtualBaseAddress)
		{
			lock (SyncRoot)
			{
				return (virtualBaseAddress >= 0 && virtualBaseAddress < m_pages.Count) ? m_pages[virtualBaseAddress] : null;
			}
		}

		public bool ProcessPageFault(int virtualBaseAddress)
		{
			lock (SyncRoot)
			{
				MemoryPage page = GetPage(virtualBaseAddress) as MemoryPage;
				if (page == null)
				{
					Log.Warning("Page fault for virtual base address 0x{0:X04}, which holds no page: ignored.", virtualBaseAddress);
					return false;
				}

				int physicalBaseAddress;
				if (page.MemoryState == MemoryState.Committed)
				{
					if (!page.IsDirty)
					{
						return false;
					}
					// The device holds a stale copy: reload it in place.
					physicalBaseAddress = page.PhysicalBaseAddress;
					m_physicalMemory.Invalidate(page);
				}
				else
				{
					physicalBaseAddress = m_physicalMemory.FreePhysicalBaseAddress;
					if (physicalBaseAddress < 0)
					{
						MemoryPage victim = GetPageToOverwrite() as MemoryPage;
						if (victim == null || victim.MemoryState != MemoryState.Committed)
						{
							victim = m_physicalMemory.OldestPage;
						}
						if (victim == null)
						{
							Log.Warning("Page fault for virtual base address 0x{0:X04}: no physical page to load it into.", virtualBaseAddress);
							return false;
						}
						physicalBaseAddress = victim.PhysicalBaseAddress;
						m_physicalMemory.Invalidate(victim);
					}
				}

				m_physicalMemory.Load(page, physicalBaseAddress);
				return true;
			}
		}

		/// <summary>
		/// Chooses the committed page to overwrite when no physical page is free: by default the
		/// page loaded longest ago. A null answer also means that default.
		/// </summary>
		protected virtual IMemoryPage GetPageToOverwrite()
		{
			return m_physicalMemory.OldestPage;
		}
	}
}

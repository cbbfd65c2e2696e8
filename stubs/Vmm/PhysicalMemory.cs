// Stand-in for the maker's Calbelia.StreamPoint.Vmm library: the device's physical pages, which a subclass drives.
using System;

namespace Calbelia.StreamPoint.Vmm
{
	/// <summary>The pages the device holds.</summary>
	public interface IPhysicalMemory
	{
		/// <summary>The page in each physical page (index = physical base address), null when free.</summary>
		IMemoryPage[] Pages { get; }

		/// <summary>The page the device holds for a virtual base address, or null.</summary>
		IMemoryPage FindPage(int virtualBaseAddress);

		/// <summary>Makes the device drop every page that changed since it got it.</summary>
		void InvalidateDirtyPages();

		/// <summary>Makes the device drop every page.</summary>
		void InvalidateAllPages();
	}

	/// <summary>
	/// Keeps which virtual page sits in which physical page and tells the subclass when to move
	/// bytes to the device. Locking this object guards the whole memory (see
	/// <see cref="IVirtualMemoryManagement.SyncRoot"/>).
	/// </summary>
	public abstract class PhysicalMemory : IPhysicalMemory
	{
		private readonly MemoryPage[] m_pages;
		private long m_loadCount;

		protected PhysicalMemory(int pageMaxCount)
		{
			m_pages = new MemoryPage[pageMaxCount];
		}

		public IMemoryPage[] Pages
		{
			get
			{
				lock (this)
				{
					return (IMemoryPage[])m_pages.Clone();
				}
			}
		}

		public IMemoryPage FindPage(int virtualBaseAddress)
		{
			lock (this)
			{
				foreach (MemoryPage page in m_pages)
				{
					if (page != null && page.VirtualBaseAddress == virtualBaseAddress)
					{
						return page;
					}
				}
				return null;
			}
		}

		public void InvalidateDirtyPages()
		{
			lock (this)
			{
				foreach (MemoryPage page in m_pages)
				{
					if (page != null && page.IsDirty)
					{
						Invalidate(page);
					}
				}
			}
		}

		public void InvalidateAllPages()
		{
			lock (this)
			{
				for (int i = 0; i < m_pages.Length; i++)
				{
					if (m_pages[i] != null)
					{
						m_pages[i].Decommit();
						m_pages[i] = null;
					}
				}
				DoInvalidateAllPages();
			}
		}

		/// <summary>The lowest free physical base address, or -1.</summary>
		internal int FreePhysicalBaseAddress
		{
			get { return Array.IndexOf(m_pages, null); }
		}

		/// <summary>The page loaded longest ago, or null.</summary>
		internal MemoryPage OldestPage
		{
			get
			{
				MemoryPage oldest = null;
				foreach (MemoryPage page in m_pages)
				{
					if (page != null && (oldest == null || page.LoadSequence < oldest.LoadSequence))
					{
						oldest = page;
					}
				}
				return oldest;
			}
		}

		/// <summary>Serialises a page, sends it to a free physical page and maps it there.</summary>
		internal void Load(MemoryPage page, int physicalBaseAddress)
		{
			byte[] content = page.GetContent();
			DoTransferPage(physicalBaseAddress, content);
			DoValidatePage(physicalBaseAddress, page.VirtualBaseAddress);
			m_pages[physicalBaseAddress] = page;
			page.Commit(physicalBaseAddress);
			page.LoadSequence = ++m_loadCount;
		}

		/// <summary>Makes the device drop one page.</summary>
		internal void Invalidate(MemoryPage page)
		{
			int physicalBaseAddress = page.PhysicalBaseAddress;
			m_pages[physicalBaseAddress] = null;
			page.Decommit();
			DoInvalidatePage(physicalBaseAddress);
		}

		/// <summary>Sends the whole content of a page to a physical page.</summary>
		protected abstract void DoTransferPage(int physicalBaseAddress, byte[] byteContent);

		/// <summary>Maps a written physical page to a virtual base address.</summary>
		protected abstract void DoValidatePage(int physicalBaseAddress, int virtualBaseAddress);

		/// <summary>Drops one physical page.</summary>
		protected abstract void DoInvalidatePage(int physicalBaseAddress);

		/// <summary>Drops every physical page.</summary>
		protected abstract void DoInvalidateAllPages();
	}
}

// Stand-in for the maker's Calbelia.StreamPoint.Vmm library: a virtual address (page and offset) that serialises to 3 bytes.
using System;

namespace Calbelia.StreamPoint.Vmm
{
	/// <summary>
	/// An address in virtual memory: a page and an offset in it. The virtual address is
	/// (virtual base address &lt;&lt; 8) | offset, stored big-endian in 3 bytes; <see cref="Null"/> is 0.
	/// </summary>
	public sealed class Pointer
	{
		/// <summary>The pointer to nothing, written as three zero bytes.</summary>
		public static readonly Pointer Null = new Pointer(null, 0);

		private readonly IMemoryPage m_page;
		private readonly int m_offset;

		private Pointer(IMemoryPage page, int offset)
		{
			m_page = page;
			m_offset = offset;
		}

		/// <summary>Makes a pointer to <paramref name="offset"/> in <paramref name="page"/>.</summary>
		public static Pointer Create(IMemoryPage page, int offset)
		{
			if (page == null)
			{
				throw new ArgumentNullException("page");
			}
			if (offset < 0 || offset >= page.Size)
			{
				throw new ArgumentOutOfRangeException("offset", offset, "Offset is outside the page.");
			}
			return new Pointer(page, offset);
		}

		/// <summary>The page, null for <see cref="Null"/>.</summary>
		public IMemoryPage Page
		{
			get { return m_page; }
		}

		public int Offset
		{
			get { return m_offset; }
		}

		public bool IsNull
		{
			get { return m_page == null; }
		}

		/// <summary>The 24-bit virtual address; 0 for <see cref="Null"/>.</summary>
		public int VirtualAddress
		{
			get { return IsNull ? 0 : (m_page.VirtualBaseAddress << 8) | m_offset; }
		}

		/// <summary>The 3 bytes of the virtual address, high byte first.</summary>
		public static implicit operator byte[](Pointer pointer)
		{
			int address = pointer.VirtualAddress;
			return new byte[] { (byte)(address >> 16), (byte)(address >> 8), (byte)address };
		}

		public override string ToString()
		{
			return IsNull ? "Null" : string.Format("0x{0:X06}", VirtualAddress);
		}
	}
}

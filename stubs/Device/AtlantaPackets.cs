// Stand-in for the maker's Atlanta device protocol library (Calbelia.StreamPoint.IO.Atlanta): packet tokens and page packets.
using System;

namespace Calbelia.StreamPoint.IO.Atlanta
{
	/// <summary>
	/// First byte of a packet of event <see cref="IAtlantaMediaRemoteEvents.SendEvent"/> (remote to PC).
	/// </summary>
	public enum SendEventToken : byte
	{
		/// <summary>A command for the PC. Bytes: token, command code, menu item virtual address
		/// (24 bits, big-endian: page number 16 bits then offset 8 bits).</summary>
		PcCommandToForeground = 0x01,

		/// <summary>The remote could not open a menu. Bytes: token, menu virtual address (24 bits,
		/// big-endian).</summary>
		OpenSelectedFailed = 0x02,

		/// <summary>The user moved the selection with the wheel. Bytes: token, selected item virtual
		/// address (24 bits, big-endian), wheel speed (signed byte, negative when scrolling down).</summary>
		SelectionChanged = 0x03
	}

	/// <summary>
	/// Token of a page packet on the link (event <see cref="IAtlantaMediaRemoteEvents.SagaPacketReceived"/>).
	/// The data bytes of each are listed after the token.
	/// </summary>
	public enum SagaToken : byte
	{
		/// <summary>Every physical page loses its mapping. No data.</summary>
		PHM_FLUSH = 0x10,

		/// <summary>A mapped physical page loses its mapping and may be requested again. Data:
		/// physical page.</summary>
		PHM_PAGE_REQUEST = 0x11,

		/// <summary>A written physical page gets a virtual base address. Data: physical page,
		/// virtual base address high byte, low byte.</summary>
		PHM_SETVIRTUAL = 0x12,

		/// <summary>Load into an unmapped physical page. Data: physical page, offset, bytes.</summary>
		PHM_PAGE_FORCE = 0x13,

		/// <summary>Change inside a mapped physical page. Data: physical page, offset, bytes.</summary>
		PHM_PAGE_WRITE = 0x14
	}

	/// <summary>
	/// A page packet: a token and its data bytes. The indexer, <see cref="Length"/> and the
	/// conversion to byte[] cover the data only.
	/// </summary>
	public sealed class SagaPacket
	{
		private readonly byte m_token;
		private readonly byte[] m_data;

		public SagaPacket(byte token, byte[] data)
		{
			m_token = token;
			m_data = data;
		}

		/// <summary>The packet token (see <see cref="SagaToken"/>).</summary>
		public byte Token
		{
			get { return m_token; }
		}

		/// <summary>Number of data bytes.</summary>
		public int Length
		{
			get { return m_data.Length; }
		}

		/// <summary>Data byte at <paramref name="index"/>.</summary>
		public byte this[int index]
		{
			get { return m_data[index]; }
		}

		public static implicit operator byte[](SagaPacket packet)
		{
			return packet.m_data;
		}

		public override string ToString()
		{
			return string.Format("{0} [{1}]", (SagaToken)m_token, BitConverter.ToString(m_data));
		}
	}

	/// <summary>
	/// Arguments of event <see cref="IAtlantaMediaRemoteEvents.SagaPacketReceived"/>.
	/// </summary>
	public class SagaPacketArgs : EventArgs
	{
		private readonly SagaPacket m_packet;

		public SagaPacketArgs(SagaPacket packet)
		{
			m_packet = packet;
		}

		/// <summary>The packet.</summary>
		public SagaPacket Packet
		{
			get { return m_packet; }
		}
	}
}

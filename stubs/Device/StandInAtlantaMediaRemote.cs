// Stand-in for the Atlanta media remote device: keeps and prints what the PC sends, and lets a host inject what the remote sends.
using System;
using System.Collections.Generic;
using System.IO;

namespace Calbelia.StreamPoint.IO.Atlanta
{
	/// <summary>
	/// A plain remote without hardware. It keeps its physical pages, their mappings, the events and
	/// settings the PC sent, prints one line per call to <see cref="Output"/> and keeps those lines
	/// in <see cref="Calls"/>. Each page call is also raised as a <see cref="SagaPacket"/> through
	/// <see cref="EventReceiver"/>, as the link reports it. Packets from the remote to the PC are
	/// injected with <see cref="Receive"/> or the Send methods.
	/// </summary>
	public class StandInAtlantaMediaRemote : IAtlantaMediaRemote
	{
		/// <summary>An event the PC sent to the remote.</summary>
		public sealed class SentEvent
		{
			public SentEvent(byte token, byte[] data)
			{
				Token = token;
				Data = data;
			}

			public readonly byte Token;
			public readonly byte[] Data;

			public override string ToString()
			{
				return string.Format("0x{0:X02} [{1}]", Token, BitConverter.ToString(Data));
			}
		}

		private readonly object m_syncRoot = new object();
		private readonly byte[][] m_pages;
		/// <summary>Virtual base address of each physical page, -1 when unmapped.</summary>
		private readonly int[] m_virtualBaseAddresses;
		private readonly List<SentEvent> m_sentEvents = new List<SentEvent>();
		private readonly List<string> m_calls = new List<string>();
		private TextWriter m_output = Console.Out;

		private byte m_contrast;
		private int m_volumeLevel;
		private bool m_mute;

		public StandInAtlantaMediaRemote(int physicalPageCount, int pageSize)
		{
			m_pages = new byte[physicalPageCount][];
			m_virtualBaseAddresses = new int[physicalPageCount];
			for (int i = 0; i < physicalPageCount; i++)
			{
				m_pages[i] = new byte[pageSize];
				m_virtualBaseAddresses[i] = -1;
			}
		}

		#region What the host reads

		/// <summary>Where each call is printed; null prints nothing.</summary>
		public TextWriter Output
		{
			get { return m_output; }
			set { m_output = value; }
		}

		/// <summary>One line per call received or packet sent, oldest first.</summary>
		public string[] Calls
		{
			get { lock (m_syncRoot) { return m_calls.ToArray(); } }
		}

		/// <summary>Events the PC sent, oldest first.</summary>
		public SentEvent[] SentEvents
		{
			get { lock (m_syncRoot) { return m_sentEvents.ToArray(); } }
		}

		/// <summary>A copy of the physical page mapped to a virtual base address, or null.</summary>
		public byte[] ReadVirtualPage(int virtualBaseAddress)
		{
			lock (m_syncRoot)
			{
				int physical = Array.IndexOf(m_virtualBaseAddresses, virtualBaseAddress);
				return physical < 0 ? null : (byte[])m_pages[physical].Clone();
			}
		}

		public byte Contrast
		{
			get { return m_contrast; }
		}

		/// <summary>Volume level shown, 0 to 64.</summary>
		public int VolumeLevel
		{
			get { return m_volumeLevel; }
		}

		public bool Mute
		{
			get { return m_mute; }
		}

		#endregion

		#region What the remote sends to the PC

		/// <summary>
		/// Makes the remote send a packet: raises event <paramref name="eventId"/> on the remote's
		/// <see cref="EventReceiver"/>, on the calling thread. For
		/// <see cref="IAtlantaMediaRemoteEvents.SagaPacketReceived"/> the first byte is the token.
		/// </summary>
		public void Receive(int eventId, byte[] packet)
		{
			Record(string.Format("remote sends event {0} [{1}]", eventId, BitConverter.ToString(packet)));

			EventArgs args;
			if (eventId == (int)IAtlantaMediaRemoteEvents.SagaPacketReceived)
			{
				byte[] data = new byte[packet.Length - 1];
				Array.Copy(packet, 1, data, 0, data.Length);
				args = new SagaPacketArgs(new SagaPacket(packet[0], data));
			}
			else
			{
				args = new EventReceivedArgs(eventId, packet);
			}

			EventReceiver.Get(this).Raise(eventId, args);
		}

		/// <summary>Sends a command code raised on the menu item at a 24-bit virtual address.</summary>
		public void SendCommandToPc(byte commandCode, int menuItemVirtualAddress)
		{
			Receive((int)IAtlantaMediaRemoteEvents.SendEvent, new byte[] {
				(byte)SendEventToken.PcCommandToForeground, commandCode,
				(byte)(menuItemVirtualAddress >> 16), (byte)(menuItemVirtualAddress >> 8), (byte)menuItemVirtualAddress });
		}

		/// <summary>Reports that the menu at a 24-bit virtual address could not be opened.</summary>
		public void SendOpenSelectedFailed(int menuVirtualAddress)
		{
			Receive((int)IAtlantaMediaRemoteEvents.SendEvent, new byte[] {
				(byte)SendEventToken.OpenSelectedFailed,
				(byte)(menuVirtualAddress >> 16), (byte)(menuVirtualAddress >> 8), (byte)menuVirtualAddress });
		}

		/// <summary>Asks for the page of a virtual base address (16 bits).</summary>
		public void SendPageFault(int virtualBaseAddress)
		{
			Receive((int)IAtlantaMediaRemoteEvents.PageFault, new byte[] {
				(byte)(virtualBaseAddress >> 8), (byte)virtualBaseAddress });
		}

		#endregion

		#region IAtlantaMediaRemote

		public void BeginWriteData(int physicalBaseAddress, int offset, byte[] data)
		{
			SagaToken token;
			lock (m_syncRoot)
			{
				Array.Copy(data, 0, m_pages[physicalBaseAddress], offset, data.Length);
				token = m_virtualBaseAddresses[physicalBaseAddress] == -1 ? SagaToken.PHM_PAGE_FORCE : SagaToken.PHM_PAGE_WRITE;
				Record(string.Format("write page 0x{0:X02} offset 0x{1:X02} length {2}", physicalBaseAddress, offset, data.Length));
			}

			byte[] packet = new byte[data.Length + 2];
			packet[0] = (byte)physicalBaseAddress;
			packet[1] = (byte)offset;
			Array.Copy(data, 0, packet, 2, data.Length);
			ReportPagePacket(token, packet);
		}

		public byte[] ReadData(int physicalBaseAddress, int offset, int length)
		{
			lock (m_syncRoot)
			{
				byte[] data = new byte[length];
				Array.Copy(m_pages[physicalBaseAddress], offset, data, 0, length);
				Record(string.Format("read page 0x{0:X02} offset 0x{1:X02} length {2}", physicalBaseAddress, offset, length));
				return data;
			}
		}

		public void BeginValidatePhysicalPage(int physicalBaseAddress, int virtualBaseAddress)
		{
			lock (m_syncRoot)
			{
				m_virtualBaseAddresses[physicalBaseAddress] = virtualBaseAddress;
				Record(string.Format("validate page 0x{0:X02} as virtual 0x{1:X04}", physicalBaseAddress, virtualBaseAddress));
			}

			ReportPagePacket(SagaToken.PHM_SETVIRTUAL, new byte[] {
				(byte)physicalBaseAddress, (byte)(virtualBaseAddress >> 8), (byte)virtualBaseAddress });
		}

		public void BeginInvalidatePhysicalPage(int physicalBaseAddress)
		{
			lock (m_syncRoot)
			{
				m_virtualBaseAddresses[physicalBaseAddress] = -1;
				Record(string.Format("invalidate page 0x{0:X02}", physicalBaseAddress));
			}

			ReportPagePacket(SagaToken.PHM_PAGE_REQUEST, new byte[] { (byte)physicalBaseAddress });
		}

		public void BeginInvalidateAllPhysicalPages()
		{
			lock (m_syncRoot)
			{
				for (int i = 0; i < m_virtualBaseAddresses.Length; i++)
				{
					m_virtualBaseAddresses[i] = -1;
				}
				Record("invalidate all pages");
			}

			ReportPagePacket(SagaToken.PHM_FLUSH, new byte[0]);
		}

		public void BeginSendEvent(byte eventToken, byte[] data)
		{
			lock (m_syncRoot)
			{
				SentEvent sent = new SentEvent(eventToken, (byte[])data.Clone());
				m_sentEvents.Add(sent);
				Record("event " + sent);
			}
		}

		public void BeginSetContrast(byte contrast)
		{
			lock (m_syncRoot)
			{
				m_contrast = contrast;
				Record(string.Format("contrast 0x{0:X02}", contrast));
			}
		}

		public void BeginSetKeypadBacklight(byte minutes)
		{
			lock (m_syncRoot)
			{
				Record(string.Format("keypad backlight {0}", minutes));
			}
		}

		public void BeginSetLcdDisplayLight(byte minutes)
		{
			lock (m_syncRoot)
			{
				Record(string.Format("display light {0}", minutes));
			}
		}

		public void BeginUpdateVolumeStatus(int level, bool mute)
		{
			lock (m_syncRoot)
			{
				m_volumeLevel = level;
				m_mute = mute;
				Record(string.Format("volume {0}, mute {1}", level, mute));
			}
		}

		public void BeginUpdateVolumeLevelStatus(int level)
		{
			lock (m_syncRoot)
			{
				m_volumeLevel = level;
				Record(string.Format("volume {0}", level));
			}
		}

		public void BeginUpdateMuteStatus(bool mute)
		{
			lock (m_syncRoot)
			{
				m_mute = mute;
				Record(string.Format("mute {0}", mute));
			}
		}

		#endregion

		/// <summary>Raises a page packet as the link reports it, outside the lock.</summary>
		private void ReportPagePacket(SagaToken token, byte[] data)
		{
			EventReceiver.Get(this).Raise((int)IAtlantaMediaRemoteEvents.SagaPacketReceived,
				new SagaPacketArgs(new SagaPacket((byte)token, data)));
		}

		private void Record(string call)
		{
			lock (m_syncRoot)
			{
				m_calls.Add(call);
				TextWriter output = m_output;
				if (output != null)
				{
					output.WriteLine("[Atlanta] " + call);
				}
			}
		}
	}
}

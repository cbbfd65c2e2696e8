/*
 * Mirrors the remote's physical memory pages from the packets the device reports and throws
 * PhysicalMemoryException when a report breaks the page life cycle. Pages sit in a fixed array
 * indexed by physical base address. A page is filled by PHM_PAGE_FORCE packets while not
 * validated, bound to a virtual base address by PHM_SETVIRTUAL once written, and released by
 * PHM_PAGE_REQUEST or by PHM_FLUSH, which releases every page. Reset builds fresh empty pages, and
 * the constructor runs it before registering for packets.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
  using System;
  using System.Diagnostics;

  using Calbelia.Collections;
  using Calbelia.Diagnostics.DesignByContract;
  using Calbelia.IO;
  using Calbelia.Runtime.Remoting;
  using Calbelia.StreamPoint.IO;
  using Calbelia.StreamPoint.IO.Atlanta;

  internal sealed class PhysicalMemoryChecker : Disposable
  {
    private IAtlantaMediaRemote m_device;

    /// <summary>
    /// One entry per physical page; the array index is the physical base address that
    /// CheckPageIndex range-checks.
    /// </summary>
    private PhysicalMemoryPage[] m_physicalMemory;

    private class PhysicalMemoryPage
    {
      public PhysicalMemoryPage(int physicalBaseAddress, int pageSize)
      {
        m_physicalBaseAddress = physicalBaseAddress;
        m_content = new byte[pageSize];
      }
 
      /// <summary>
      /// Private, so a page can only be made with a base address and a size.
      /// </summary>
      private PhysicalMemoryPage() 
      {
        Debug.Assert(false, "This constructor should not be called");
      }

      private int m_physicalBaseAddress;
      public int PhysicalBaseAddress
      {
        get { return m_physicalBaseAddress; }
      }

      private bool m_validated;
      public bool Validated
      {
        get { return m_validated; }
      }

      private bool m_written;
      public bool Written
      {
        get { return m_written; }
      }

      private byte[] m_content;
      public byte[] Content
      {
        get { return m_content; }
      }

      private int m_virtualBaseAddress; 
      public int VirtualBaseAddress
      {
        get { return m_virtualBaseAddress; }
      }
      
      /// <summary>
      /// The PHM_PAGE_FORCE handler checks bounds before calling this; even a zero-length write
      /// marks the page as written.
      /// </summary>
      public void Write(int offset, byte[] data)
      {
        Array.Copy(data, 0, Content, offset, data.Length);
        m_written = true;
      }

      /// <summary>
      /// Clears the written and validated flags but keeps the bytes in Content; a virtual address
      /// of -1 marks no mapping.
      /// </summary>
      public void Invalidate()
      {
        m_validated = false;
        m_written = false;
        m_virtualBaseAddress = -1;
      }

      public void Validate(int virtualBaseAddress)
      {
        m_validated = true;
        m_virtualBaseAddress = virtualBaseAddress;

      }
    }

    private int m_pageSize;

    public PhysicalMemoryChecker(int pageMaxCount, int pageSize, IAtlantaMediaRemote device)
    {
      m_physicalMemory = new PhysicalMemoryPage[pageMaxCount];
      m_pageSize = pageSize;
      // The pages must exist before the handler is registered, since every packet case indexes the
      // array.
      Reset();

      // Register ourselves as an event handler for SAGA packets from the device.
      m_device = device;
	  EventReceiver.Get( device ).AddEvent( (int)IAtlantaMediaRemoteEvents.SagaPacketReceived, 
                                          new EventHandler(OnSagaRequestNotification), 
                                          true );

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Sure fire way of unlistening to device events
        EventReceiver.Close(this);
      }
    }

    public void Reset()
    {
      // Each page gets its index as its physical base address and a zeroed buffer of m_pageSize
      // bytes; any previous content is dropped.
      for(int i = 0; i < m_physicalMemory.Length; i++)
      {
        m_physicalMemory[i] = new PhysicalMemoryPage(i, m_pageSize);
      }  
    }

    private void CheckPageIndex(int pageIndex)
    {
      if ((pageIndex < 0) || (pageIndex >= m_physicalMemory.Length))
      {
        throw new PhysicalMemoryException(
          string.Format("Physical base address 0x{0:X02} is out of range.", pageIndex));
      }
    }

    private void OnSagaRequestNotification(object sender, EventArgs args)
    {
      SagaPacket packet = (args as SagaPacketArgs).Packet;
      // Tokens other than the four handled below are ignored.
      switch ((SagaToken)packet.Token)
      {
        case SagaToken.PHM_FLUSH:
        {
          for (int pageIndex = 0; pageIndex < m_physicalMemory.Length; ++pageIndex )
          {
            m_physicalMemory[pageIndex].Invalidate();
          }
          break;
        }
        case SagaToken.PHM_PAGE_REQUEST:
        {
          int pageIndex = packet[0];
          CheckPageIndex(pageIndex);
          // A page request is only valid for a validated page; the page is then invalidated and
          // has to be written again before PHM_SETVIRTUAL accepts it.
          if (m_physicalMemory[pageIndex].Validated == false)
          {
            throw new PhysicalMemoryException(
              string.Format("Page of physical base address 0x{0:X02} is already invalidated.", pageIndex));
          }

          m_physicalMemory[pageIndex].Invalidate();

          break;  
        }
        case SagaToken.PHM_SETVIRTUAL:
        {
          int pageIndex = packet[0];
          // Bytes 1 and 2 form a big-endian virtual address: 0x12 and 0x34 give 0x1234.
          int virtualAddress = packet[1] << 8 | packet[2];
          CheckPageIndex(pageIndex);
          if (m_physicalMemory[pageIndex].Validated == true)
          {
            throw new PhysicalMemoryException(
              string.Format("Page of physical base address 0x{0:X02} is already validated and corresponds to virtual base address 0x{1:X04}.", 
                            pageIndex, virtualAddress));
          }

          if (m_physicalMemory[pageIndex].Written == false)
          {
            throw new PhysicalMemoryException(
              string.Format("Page of physical base address 0x{0:X02} has not been written.", 
                            pageIndex));
          }

          // The base page should not already be loaded.
          foreach(PhysicalMemoryPage page in m_physicalMemory)
          {
            if ((page.Validated) && (page.VirtualBaseAddress == virtualAddress))
            {
              throw new PhysicalMemoryException(
                string.Format("Physical Memory already contains page of virtual base address 0x{0:X04} at physical base address 0x{1:X02}",
                              virtualAddress, page.PhysicalBaseAddress));
            }
          }

          m_physicalMemory[pageIndex].Validate(virtualAddress);
          break;
        }
        case SagaToken.PHM_PAGE_FORCE:
        {
          int pageIndex = packet[0];
          CheckPageIndex(pageIndex);
          if (m_physicalMemory[pageIndex].Validated == true)
          {
            throw new PhysicalMemoryException(
              string.Format("Page of physical base address 0x{0:X02} can not be written because it is validated.",
                            pageIndex));
          }

          // Byte 1 is the offset and every byte after it is data. Example with 256-byte pages:
          // offset 0xF0 and a 20-byte packet give 18 data bytes ending at 258, which is rejected;
          // a packet shorter than two bytes gives a negative length and is rejected too.
          int offset = packet[1];
          int dataLength = packet.Length-2;
          if ((offset < 0) || (dataLength < 0) ||
              (offset + dataLength > m_physicalMemory[pageIndex].Content.Length))
          {
            throw new PhysicalMemoryException(
              string.Format("Write of {0} bytes at offset 0x{1:X02} does not fit in page of physical base address 0x{2:X02}.",
                            dataLength, offset, pageIndex));
          }
          byte[] data = new byte[dataLength];
          Array.Copy(packet, 2, data, 0, dataLength);

          m_physicalMemory[pageIndex].Write(offset, data);
          break; 
        }
      }
    }
  }
}

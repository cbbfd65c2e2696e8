/*
 * Adapts the generic paged physical memory to this device. The base class decides when a page is
 * transferred, validated or invalidated. Each override forwards that request to the matching Begin
 * call on the device. Only pageMaxCount is passed on to the base.
 */
using Calbelia.StreamPoint.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Represents the physical memory
	/// </summary>
	internal sealed class PhysicalMemory : Calbelia.StreamPoint.Vmm.PhysicalMemory
	{
		#region Private members
		IAtlantaMediaRemote m_device;
		#endregion

		#region Constructor
		public PhysicalMemory(int pageMaxCount, int pageSize, IAtlantaMediaRemote device) : base(pageMaxCount)
		{
			// This device reference is the one target used by all four overrides below.
			m_device = device;
		}
		#endregion
		
		#region Implementation of the abstract an virtual methods
		protected override void DoTransferPage(int physicalBaseAddress, byte[] byteContent)
		{			
			// The whole page content is sent in one call, addressed by the physical base address
			// of the page.
			m_device.BeginWriteData(physicalBaseAddress, 0, byteContent);
		}

		protected override void DoValidatePage(int physicalBaseAddress, int virtualBaseAddress)
		{
			m_device.BeginValidatePhysicalPage(physicalBaseAddress, virtualBaseAddress);
		}

		protected override void DoInvalidatePage(int physicalBaseAddress)
		{
			m_device.BeginInvalidatePhysicalPage(physicalBaseAddress);
		}
		
		protected override void DoInvalidateAllPages()
		{
			m_device.BeginInvalidateAllPhysicalPages();
		}
		#endregion
	}
}

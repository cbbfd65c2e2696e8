// Stand-in for the maker's device I/O library (Calbelia.StreamPoint.IO): the PC-side handle of the remote.
namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// The PC-side handle of an Atlanta media remote. Every Begin call queues one packet to the remote
	/// and returns at once.
	/// </summary>
	public interface IAtlantaMediaRemote
	{
		/// <summary>Writes <paramref name="data"/> at <paramref name="offset"/> of a physical page.</summary>
		void BeginWriteData(int physicalBaseAddress, int offset, byte[] data);

		/// <summary>Reads <paramref name="length"/> bytes at <paramref name="offset"/> of a physical page, and waits for them.</summary>
		byte[] ReadData(int physicalBaseAddress, int offset, int length);

		/// <summary>Maps a written physical page to a virtual base address (page number).</summary>
		void BeginValidatePhysicalPage(int physicalBaseAddress, int virtualBaseAddress);

		/// <summary>Drops the mapping of one physical page.</summary>
		void BeginInvalidatePhysicalPage(int physicalBaseAddress);

		/// <summary>Drops the mapping of every physical page.</summary>
		void BeginInvalidateAllPhysicalPages();

		/// <summary>Sends an event (a token and its data bytes) to the remote.</summary>
		void BeginSendEvent(byte eventToken, byte[] data);

		/// <summary>Sets the display contrast (0x0F low to 0x19 high).</summary>
		void BeginSetContrast(byte contrast);

		/// <summary>Sets the keypad backlight timeout in minutes; 0 never on, 255 always on.</summary>
		void BeginSetKeypadBacklight(byte minutes);

		/// <summary>Sets the display light duration in minutes; 255 always on.</summary>
		void BeginSetLcdDisplayLight(byte minutes);

		/// <summary>Shows a volume level (0 to 64) and mute state on the remote.</summary>
		void BeginUpdateVolumeStatus(int level, bool mute);

		/// <summary>Shows a volume level (0 to 64) on the remote.</summary>
		void BeginUpdateVolumeLevelStatus(int level);

		/// <summary>Shows a mute state on the remote.</summary>
		void BeginUpdateMuteStatus(bool mute);
	}

	/// <summary>
	/// Ids of the events the remote raises through its <see cref="EventReceiver"/>.
	/// </summary>
	public enum IAtlantaMediaRemoteEvents
	{
		/// <summary>The remote needs a virtual page it does not hold. Packet: virtual base address,
		/// big-endian 16 bits (2 bytes). Args: <see cref="EventReceivedArgs"/>.</summary>
		PageFault = 21,

		/// <summary>The remote sends an event to the PC. Packet: a token
		/// (Atlanta.SendEventToken) then its bytes. Args: <see cref="EventReceivedArgs"/>.</summary>
		SendEvent = 23,

		/// <summary>A page packet went over the link. Args: Atlanta.SagaPacketArgs.</summary>
		SagaPacketReceived = 100
	}
}

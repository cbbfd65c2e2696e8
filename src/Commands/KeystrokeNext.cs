/*
 * Remote command that sends the media next-track virtual key; it is registered under its type name
 * as Id.
 */
using Calbelia.StreamPoint.MediaRemote.Atlanta.Commands;
using Calbelia.Win32.Constants;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	internal sealed class KeystrokeNext : MediaRemoteCommand
	{
		public static readonly string CommandId = typeof(KeystrokeNext).Name;
		public override string Id { get { return CommandId; } }
		
		public KeystrokeNext(AtlantaMediaRemoteDevice mediaRemote)
			: base(mediaRemote, false)
		{
			// Nothing to do
		}

		/// <summary>
		/// Each execution sends a single MediaNextTrack key through the base command's
		/// SendVirtualKey.
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry(GetType());
			SendVirtualKey(VirtualKey.MediaNextTrack);
			Log.MethodExit();
		}
	}
}

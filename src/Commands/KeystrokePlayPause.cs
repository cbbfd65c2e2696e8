/*
 * Sends the play/pause virtual key through the inherited SendVirtualKey when executed; its Id is
 * the class name, "KeystrokePlayPause".
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class KeystrokePlayPause : MediaRemoteCommand
    {
        public static readonly string CommandId = typeof(KeystrokePlayPause).Name;

        public KeystrokePlayPause(AtlantaMediaRemoteDevice mediaRemote)
            : base(mediaRemote, false)
        {
        }

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
            Log.MethodEntry();

            SendVirtualKey(Win32.Constants.VirtualKey.PlayPause);

            Log.MethodExit();
        }
    }
}

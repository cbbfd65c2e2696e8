/*
 * Sends the previous-track virtual key through the inherited SendVirtualKey when executed; its Id
 * is the class name.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class KeystrokePrevious : MediaRemoteCommand
    {
        public static readonly string CommandId = typeof(KeystrokePrevious).Name;
    
        public KeystrokePrevious(AtlantaMediaRemoteDevice mediaRemote)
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

            SendVirtualKey(Win32.Constants.VirtualKey.PreviousTrack);

            Log.MethodExit();
        }
    }
}

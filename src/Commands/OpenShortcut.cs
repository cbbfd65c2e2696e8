/*
 * Command whose Id is its own class name, "OpenShortcut"; executing it calls the device's
 * OpenShortcut between method entry and exit log records.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class OpenShortcut : MediaRemoteCommand
    {
        public static readonly string CommandId = typeof(OpenShortcut).Name;

        public OpenShortcut(AtlantaMediaRemoteDevice mediaRemote)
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
            MediaRemote.OpenShortcut();
            Log.MethodExit();
        }
    }
}

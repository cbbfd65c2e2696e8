/*
 * Command whose Id is its class name, "GoBack"; executing it calls the device's GoBack between
 * method entry and exit log records.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class GoBack : MediaRemoteCommand
    {
        public static readonly string CommandId = typeof(GoBack).Name;

        public GoBack(AtlantaMediaRemoteDevice mediaRemote)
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
            MediaRemote.GoBack();
            Log.MethodExit();
        }
    }
}

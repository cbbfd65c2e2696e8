/*
 * Command that sets the user's open-track preference from its first parameter, a string parsed as
 * an OpenTrackAction member name.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
  using System;

  sealed internal class ChangeOpenTrackAction : MediaRemoteCommand
  {
    public static readonly string CommandId = typeof(ChangeOpenTrackAction).Name;

    public ChangeOpenTrackAction(AtlantaMediaRemoteDevice mediaRemote): base (mediaRemote, false)
    {
    }

    public override string Id
    {
      get { return CommandId; }
    }

    protected override void DoExecute()
    {
      Log.MethodEntry();

      // Enum.Parse is case-sensitive here and throws for a name that isn't a member.
      UserPreferences.OpenTrackAction =
          (OpenTrackAction)Enum.Parse(typeof(OpenTrackAction),
                                      m_parameters[0] as string);

      Log.MethodExit();
    }
  }
}

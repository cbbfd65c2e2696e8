/*
 * Remote command that moves the menu location up two levels. It hands all of the work to
 * MediaRemote.OpenGrandFather and is identified by its type name.
 */
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	internal sealed class OpenGrandFather : MediaRemoteCommand
	{
		/// <summary>
		/// The Id is the type name, so renaming the class changes the identifier under which the
		/// command is known.
		/// </summary>
		public static readonly string CommandId = typeof(OpenGrandFather).Name;
		public override string Id { get { return CommandId; } }

		/// <summary>
		/// Construction of an OpenGrandFather command
		/// </summary>
		public OpenGrandFather(AtlantaMediaRemoteDevice mediaRemote)
			: base(mediaRemote, false)
		{
			// Nothing to do
		}

		/// <summary>
		/// Opens the current menu's grand-father.
		/// For example if current location is *My Music/Artists/A-Z/Bob Dylan*,
		/// the location after the command execution will be *My Music/Artists*
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();

			MediaRemote.OpenGrandFather();

			Log.MethodExit();
		}
	}
}

/*
 * Forwards an open-fast-item request to the device's OpenFastItem method, with entry and exit
 * logging around the call. It derives from MediaRemoteCommand, so it takes only the device
 * reference and a false flag, with no player, repository or notifier.
 */
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Radio;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.IO;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region OpenFastItem Command
	/// <summary>
	/// Represent a OpenFastItem Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.OpenFastItem">
	///		&lt;Dependencies>
	///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class OpenFastItem : MediaRemoteCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		public OpenFastItem(AtlantaMediaRemoteDevice mediaRemote) :
			base(mediaRemote, false)
		{
			
		}
		#endregion
		
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(OpenFastItem).Name;

		/// <summary>
		/// Id of the command
		/// </summary>
		public override string Id{
			get{
				return CommandId;
			}
		}
		#endregion		

		/// <summary>
		/// Do execute command
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();
			// Parameters passed to the command are not read here; the device call takes none.
			MediaRemote.OpenFastItem();
			Log.MethodExit();			
		}
	}
	#endregion
}

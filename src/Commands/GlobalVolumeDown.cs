/*
 * Handles the global volume-down command by passing it straight to the device's Volume object,
 * with entry and exit logging around the call. The command reads no parameters and keeps no state
 * of its own. The base AudioCommand receives the device reference and a false flag.
 */
using Calbelia.StreamPoint.IO;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region GlobalVolumeDown Command
	/// <summary>
	/// Represent a GlobalVolumeDown Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.GlobalVolumeDown">
	///		&lt;Dependencies>
	///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class GlobalVolumeDown : AudioCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		public GlobalVolumeDown(AtlantaMediaRemoteDevice mediaRemote) :
			base(mediaRemote, false)
		{					
		}
		#endregion
		
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(GlobalVolumeDown).Name;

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
			// The size of the step and any lower limit are decided by OnDeviceVolumeDown. This
			// command adds no checks of its own.
			MediaRemote.Volume.OnDeviceVolumeDown();
			Log.MethodExit();			
		}
	}
	#endregion
}

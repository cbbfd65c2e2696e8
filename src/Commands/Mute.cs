/*
 * Command that toggles mute by forwarding to the device's volume object; it keeps no state and
 * ignores any parameters.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Toggles the mute state of the volume.
	/// </summary>
	sealed class Mute : AudioCommand
	{
		/// <summary>
		/// Constructor of the <see cref="Mute"/> class.
		/// </summary>
		/// <param name="mediaRemote">The <see cref="AtlantaMediaRemoteDevice"/> object.</param>
		public Mute(AtlantaMediaRemoteDevice mediaRemote)
			: base(mediaRemote, false)
		{
		}
				
		#region Implementation of IStreamPointCommand

		/// <summary>
		/// <see cref="Calbelia.StreamPoint.Input.IStreamPointCommand.Id" />
		/// </summary>
		public override string Id
		{
			// The id is the class name, so renaming the class changes it.
			get { return CommandId; }
		}
		#endregion
		#region Override methods

		/// <summary>
		/// <see cref="MediaRemoteCommand.DoExecute"/>
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();
		
			// The toggle itself, and any state it keeps, belong to the volume object.
			this.MediaRemote.Volume.OnDeviceToggleMute();

			Log.MethodExit();
		}
		#endregion

		#region Fields
		/// <summary>
		/// Represents the universal unique identifier for this command.
		/// </summary>
		public static readonly string CommandId = typeof(Mute).Name;
		#endregion
	}
}

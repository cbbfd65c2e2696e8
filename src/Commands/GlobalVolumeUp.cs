/*
 * Volume-up command: DoExecute asks the remote's Volume object to raise the level, while
 * AudioCommand.Execute supplies the error handling and the Commit. It passes false for
 * mayLastLong, so no waiting screen is shown.
 */
using Calbelia.Diagnostics.Log;
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Increment the level of the volume
	/// </summary>
	internal sealed class GlobalVolumeUp : AudioCommand
	{
		public static readonly string CommandId = typeof(GlobalVolumeUp).Name;

		#region Constructors
		/// <summary>
		/// Initialize a new instance of <see cref="GlobalVolumeUp"/> class.
		/// </summary>
		/// <param name="mediaRemote">Atlanta radio remote</param>
		public GlobalVolumeUp(AtlantaMediaRemoteDevice mediaRemote)
			: base(mediaRemote, false)
		{
		}
		#endregion

		public override string Id
		{
			get { return CommandId; }
		}

		/// <summary>
		/// Increment the level of the volume
		/// </summary>
		protected override void DoExecute()
		{
			GlobalVolumeUp.Log.MethodEntry();

			this.MediaRemote.Volume.OnDeviceVolumeUp();

			GlobalVolumeUp.Log.MethodExit();
		}
	}
}

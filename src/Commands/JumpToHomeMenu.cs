/*
 * Command that moves the remote's menu display to the menu with the id Home.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// This type is responsible for jumping to the 'Home' root menu based
	/// on what is stored in the <see cref="RootMenus"/> 'Stencil' collection
	/// to this Atlanta based <see cref="MediaRemote.AtlantaMediaController"/>
	/// device.
	/// </summary>
	sealed class JumpToHomeMenu : MediaRemoteCommand
	{
		/// <summary>
		/// Constructor of the <see cref="JumpToHomeMenu"/> class.
		/// </summary>
		/// <param name="mediaRemote">The media remote object to act upon.</param>
		public JumpToHomeMenu(AtlantaMediaRemoteDevice mediaRemote)
			: base(mediaRemote, false)
		{
		}

		#region Implementation of IStreamPointCommand
		/// <summary>
		/// <see cref="Calbelia.StreamPoint.Input.IStreamPointCommand.Id" />
		/// </summary>
		public override string Id
		{
			// The id is the class name, so renaming the class changes the id by which this command
			// is known.
			get { return CommandId; }
		}
		#endregion
		#region Override
		/// <summary>
		/// <see cref="MediaRemoteCommand.DoExecute"/>
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();

			// The target is fixed by the literal id Home and does not depend on any parameter.
			this.MediaRemote.JumpToMenu("Home");

			Log.MethodExit();
		}
		#endregion
		#region Fields
		/// <summary>
		/// Represents the universal unique identifier for this command.
		/// </summary>
		public static readonly string CommandId = typeof(JumpToHomeMenu).Name;
		#endregion
	}
}

/*
 * Sets the keypad backlight user preference from the command's first parameter. That parameter is
 * an enum member name followed by the text KeypadBacklight. The suffix is cut off by its length
 * and the rest is parsed as a KeypadBacklight value.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	using System;
	using Calbelia.StreamPoint.MediaRemote.Atlanta;

	/// <summary>
	/// Provides a command that changes the keypad backlight user preference.
	/// </summary>
	internal sealed class ChangeKeypadBacklight : MediaRemoteCommand
	{
		/// <summary>
		/// Identifier of this command.
		/// </summary>
		public static readonly string CommandId = typeof(ChangeKeypadBacklight).Name;

		/// <summary>
		/// Initialize a new instance of the <see cref="ChangeKeypadBacklight"/> class.
		/// </summary>
		/// <param name="mediaRemote">Media remote to which this instance is associated to.</param>
		public ChangeKeypadBacklight(AtlantaMediaRemoteDevice mediaRemote)
			: base(mediaRemote, false)
		{
			return;
		}
		
		/// <summary>
		/// Gets the identifier of the command.
		///	</summary>
		public override string Id
		{
			get { return CommandId; }
		}
		
		/// <summary>
		/// Performs the command's action.
		/// </summary>
		protected override void DoExecute()
		{
			Log.MethodEntry();

			string cmd = m_parameters[0] as string;
			// The last 15 characters are dropped without being compared to the suffix, so
			// "AbcKeypadBacklight" yields "Abc". A parameter shorter than 15 characters makes
			// Substring throw.
			string value = cmd.Substring(0, cmd.Length - "KeypadBacklight".Length);
			// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
			// not a KeypadBacklight member.
			UserPreferences.KeypadBacklight = (KeypadBacklight)
				Enum.Parse(typeof(KeypadBacklight), value);
			
			Log.MethodExit();
		}
	}
}

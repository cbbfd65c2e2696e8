/*
 * Turns its first parameter, a string ending in "LcdDisplayLight", into a LcdDisplayLightDuration
 * and stores it as the user's preference, which raises UserPreferences.Changed when the value
 * differs.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	internal sealed class ChangeLcdDisplayLight : MediaRemoteCommand
	{
		public static readonly string CommandId = typeof( ChangeLcdDisplayLight ).Name;

		public override string Id
		{
			get { return CommandId; }
		}

		protected override void DoExecute()
		{
			Log.MethodEntry();

			string timeout = m_parameters[0] as string;

			// Removes the trailing "LcdDisplayLight"; for example, "FiveMinutesLcdDisplayLight"
			// becomes "FiveMinutes" before it is parsed.
			string lcdDisplayLightTimeout = timeout.Substring( 0, timeout.Length - "LcdDisplayLight".Length );

			UserPreferences.LcdDisplayLightDuration = (LcdDisplayLightDuration)Enum.Parse( typeof(LcdDisplayLightDuration), lcdDisplayLightTimeout ); ;

			Log.MethodExit();
		}

		public ChangeLcdDisplayLight( AtlantaMediaRemoteDevice mediaRemote ) : base( mediaRemote, false )
		{
		}
	}
}

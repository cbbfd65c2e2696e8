/*
 * Remote command that sets the display contrast from its first parameter. It stores the value
 * globally and moves the lozenge mark in the "Contrast" menu to the matching entry.
 */
using Calbelia.Collections;
using Calbelia.Collections.Generic;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	internal sealed class ChangeContrast : MediaRemoteCommand
	{
		public static readonly string CommandId = typeof(ChangeContrast).Name;
		public override string Id { get { return CommandId; } }
		
		public ChangeContrast(AtlantaMediaRemoteDevice mediaRemote)
			: base(mediaRemote, false)
		{
			// Nothing to do
		}

		protected override void DoExecute()
		{
			Log.MethodEntry();

			// Enum.Parse throws an ArgumentException if the parameter is not a Contrast name.
			Contrast newContrast = (Contrast)System.Enum.Parse(typeof(Contrast), m_parameters[0] as string);

			MediaRemote.ContrastGlobalParameter = newContrast;

			// The key is the enum value's name, the same text that was parsed.
			string buildKey = string.Format("{0}", newContrast); 

			MediaRemote.UpdateMenuCheckMarks("Contrast", buildKey, Constants.Icons.Lozenge);

			Log.MethodExit();
		}
	}
}

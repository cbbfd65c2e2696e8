/*
 * Command that sets the artist view user preference from the name passed as its first parameter.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region Type ChangeArtistView
	internal sealed class ChangeArtistView : MediaRemoteCommand
	{
		#region Declarations
		static readonly public string CommandId = typeof( ChangeArtistView ).Name;
		#endregion

		#region Constructors
		public ChangeArtistView( AtlantaMediaRemoteDevice mediaRemote ): base( mediaRemote, false )
		{ ; }
		#endregion

		#region Properties
		public override string Id
		{
			get { return CommandId; }
		}
		#endregion

		#region Overridables
		protected override void DoExecute()
		{
			Log.MethodEntry();
			// Enum.Parse is case-sensitive here, so the name must match an ArtistView member
			// exactly; otherwise it throws ArgumentException and the preference is left unchanged.
			UserPreferences.ArtistView = (ArtistView) Enum.Parse( typeof( ArtistView ), m_parameters[ 0 ] as string );
			Log.MethodExit();
		}
		#endregion
	}
	#endregion
}

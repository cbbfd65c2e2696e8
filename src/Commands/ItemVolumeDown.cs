/*
 * Command that lowers the volume of the audio output passed as its first parameter by one step of
 * the remote's volume scale.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Preferences.Media;
using Calbelia.StreamPoint.IO;
using Log = Calbelia.Diagnostics.Log.Log;
using Calbelia.StreamPoint.Audio;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region Type ItemVolumeDown
	internal sealed class ItemVolumeDown : AudioCommand
	{
		#region Declarations
		static readonly public string CommandId = typeof( ItemVolumeDown ).Name;
		#endregion

		#region Constructors
		public ItemVolumeDown( AtlantaMediaRemoteDevice mediaRemote )
			: base( mediaRemote, false )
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

			IAudioOutput output = m_parameters[ 0 ] as IAudioOutput;

			Calbelia.IO.Audio.IVolume volume = output.AudioSink.Volume;
			float currentValue = volume.LevelScalar;
			// The step size and any lower limit come from
			// AtlantaMediaRemoteVolume.DecrementLevelScalar, which takes the current scalar level.
			float nextValue = AtlantaMediaRemoteVolume.DecrementLevelScalar( currentValue );
			// The new level is set with Guid.Empty as its second argument.
			volume.SetLevelScalar( nextValue, Guid.Empty );

			Log.MethodExit();
		}
		#endregion
	}
	#endregion
}

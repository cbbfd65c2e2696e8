/*
 * Toggles mute on one audio output. The output is taken from the first command parameter. The
 * command reads the output sink's current Mute value and writes its inverse, so running it twice
 * restores the original state. It keeps no state between runs.
 */
using System;

using Calbelia.StreamPoint.Audio;

using Calbelia.IO.Audio;
using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region ItemMute Command
	/// <summary>
	/// Represent a ItemMute Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.ItemMute">
	///		&lt;Dependencies>
	///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class ItemMute : AudioCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		public ItemMute(AtlantaMediaRemoteDevice mediaRemote) :
			base(mediaRemote, false)
		{
			
		}
		#endregion
		
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(ItemMute).Name;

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

			// A parameter that is not an IAudioOutput becomes null through the as-cast, and the
			// next line then throws NullReferenceException. An empty parameter array throws
			// IndexOutOfRangeException here.
			IAudioOutput audioOutput = m_parameters[0] as IAudioOutput;
			IVolume volume = audioOutput.AudioSink.Volume;
			// The read and the write are separate calls, so the new state is the opposite of the
			// value read at this moment.
			volume.SetMute(!volume.Mute, Guid.Empty);
				
			Log.MethodExit();			
		}
	}
	#endregion
}

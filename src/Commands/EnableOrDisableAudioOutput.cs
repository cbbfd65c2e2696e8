/*
 * Switches one audio output between enabled and disabled. The first command parameter is taken as
 * the output, and SoundController is asked to set it to the opposite of its current Enabled value.
 */
using Calbelia.StreamPoint.Audio;

using Calbelia.IO.Audio;
using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	#region EnableOrDisableAudioOutput Command
	/// <summary>
	/// Represent a EnableOrDisableAudioOutput Command for the BtRs device
	/// </summary>
	/// <example>
	/// &lt;Command id="Calbelia.StreamPoint.MediaRemote.Atlanta.Commands.EnableOrDisableAudioOutput">
	///		&lt;Dependencies>
	///			&lt;Dependency id="MediaRemote" propertyName="MediaRemote:Calbelia.StreamPoint.MediaRemote.Atlanta.AtlantaMediaRemoteDevice" />
	///		&lt;/Dependencies>
	///	&lt;/Command>
	/// </example>
	internal sealed class EnableOrDisableAudioOutput : AudioCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference to the device main class</param>
		public EnableOrDisableAudioOutput(AtlantaMediaRemoteDevice mediaRemote) :
			base(mediaRemote, false)
		{
			
		}
		#endregion
		
		#region Command Id managment
		/// <summary>
		/// The id used to identify this particular command class
		/// </summary>
		public static readonly string CommandId = typeof(EnableOrDisableAudioOutput).Name;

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
			
			// Uses the same parameter convention as ItemMute. A parameter that is not an
			// IAudioOutput becomes null, and the next line throws NullReferenceException.
			IAudioOutput audioOutput = m_parameters[0] as IAudioOutput;
            // Enabled is read before the call. An output that is enabled is passed false, and one
            // that is disabled is passed true.
            SoundController.SetOutput(audioOutput, !audioOutput.Enabled);
            
			Log.MethodExit();			
		}
	}
	#endregion
}

/*
 * Subscribes once, at construction, to the media player's track, radio, audio-sink and closed
 * events. It routes each event to whichever MediaPlayerCommand is currently set as the executing
 * command, so one subscription serves every command. Callers choose the target through the
 * write-only ExecutingCommand setter; while it is null, every event is dropped. Device-side
 * notifications (idle, cold reset, prompt answered) arrive through public methods and are routed
 * the same way. Dispose with disposing true removes the player subscriptions that the constructor
 * added.
 */
using System;

using Calbelia.StreamPoint.MediaRemote.Atlanta.Transactions;
using Calbelia.Diagnostics;
using Calbelia.StreamPoint.Media;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
	/// <summary>
	/// Class used to catch all streaming events in !Ubiks commands, and dispatch them to the right command.
	/// </summary>
	internal class StreamingNotifier : Disposable
	{		
		#region Private variables
		/// <summary>
		/// The same player instance is used to subscribe in the constructor and to unsubscribe in
		/// Dispose.
		/// </summary>
		IMediaPlayer m_mediaPlayer;
		/// <summary>
		/// The target of every forwarded notification; null means notifications are ignored.
		/// Assigning ExecutingCommand replaces it, so only the most recently set command receives
		/// events.
		/// </summary>
		MediaPlayerCommand m_executingCommand;
		MediaPlayerCommand m_playingCommand;
		#endregion
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaPlayer">Instance of the media player</param>
		public StreamingNotifier(IMediaPlayer mediaPlayer)
		{
			m_mediaPlayer = mediaPlayer;			
			m_executingCommand = null;
			m_playingCommand = null;
			
			// Subscribing here means events can arrive as soon as the constructor returns, before
			// any executing command is set. Those events are dropped by the null checks.
			RegisterToEvents();
		}
		
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">true if resource disposing, false otherwise</param>
		override protected void Dispose(bool disposing)
		{			
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));
			// Only the managed path unsubscribes. A call with false only writes the log line.
			if (disposing)
			{
				UnregisterToEvents();
			}
		}
		
		/// <summary>
		/// Setter on the executing command
		/// </summary>
		public MediaPlayerCommand ExecutingCommand
		{
			// There is no getter. Setting null stops all forwarding until another command is
			// assigned.
			set{m_executingCommand=value;}
		}

		/// <summary>
		/// Setter on the playing command
		/// </summary>
		public MediaPlayerCommand PlayingCommand
		{
			set{m_playingCommand=value;}
		}
		#region Event handlers from notifications
		/// <summary>
		/// Handler corresponding to the DeviceIdle event
		/// </summary>
		/// <param name="sender">can be null</param>
		/// <param name="e">can be null</param>		
		public void OnDeviceIdle(object sender, EventArgs e)
		{
			// The same null guard appears in every forwarding method, so an event that arrives
			// between commands is ignored rather than throwing.
			if (m_executingCommand != null)
				m_executingCommand.OnDeviceIdle(sender, e);
		}

		/// <summary>
		/// Handler corresponding to the DevicePoweredOn event
		/// </summary>
		public void ProcessColdReset()
		{
			// Takes no sender or event arguments; it only passes the cold-reset request on to the
			// executing command.
			if (m_executingCommand != null)
				m_executingCommand.ProcessColdReset();
		}
		

		/// <summary>
		/// Handler corresponding to the PromptBoxEvent event
		/// </summary>
		public void OnNonBlockingPromptAnsweredByTheUser(object sender, PromptBoxAnsweredEventArgs e)
		{
			// The prompt answer is forwarded with its original sender and arguments unchanged.
			if (m_executingCommand != null)
				m_executingCommand.OnNonBlockingPromptAnsweredByTheUser(sender, e);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Each handler added here has a matching removal in UnregisterToEvents. Removing with a
		/// new delegate works because C# delegate equality compares the target object and the
		/// method.
		/// </summary>
		void RegisterToEvents()
		{
			// Track			
			m_mediaPlayer.TrackStreaming += new StreamingProgressHandler(OnTrackStreaming);
            m_mediaPlayer.TrackFinished += new EventHandler(OnTrackFinished);
			m_mediaPlayer.TrackPlayingError +=new TrackEventHandler(OnTrackPlayingError);

			// Radio URL
			m_mediaPlayer.RadioStreaming += new StreamingProgressHandler(OnRadioStreaming);
			m_mediaPlayer.RadioPlayingError +=new RadioEventHandler(OnRadioPlayingError);

			// Audio Sink
			m_mediaPlayer.AudioSinkChanged +=new EventHandler(OnAudioSinkChanged);

            m_mediaPlayer.Closed +=new EventHandler(OnPlayerClosed);
		}

		/// <summary>
		/// Mirrors RegisterToEvents one event for one event. An event added there without a removal
		/// here would keep this instance referenced by the player after Dispose.
		/// </summary>
		void UnregisterToEvents()
		{
			m_mediaPlayer.TrackStreaming -= new StreamingProgressHandler(OnTrackStreaming);
            m_mediaPlayer.TrackFinished -= new EventHandler(OnTrackFinished);
			m_mediaPlayer.TrackPlayingError -=new TrackEventHandler(OnTrackPlayingError);
						
			// Radio URL
			m_mediaPlayer.RadioStreaming -= new StreamingProgressHandler(OnRadioStreaming);
			m_mediaPlayer.RadioPlayingError -=new RadioEventHandler(OnRadioPlayingError);
			
			// Audio Sink
			m_mediaPlayer.AudioSinkChanged -=new EventHandler(OnAudioSinkChanged);

            m_mediaPlayer.Closed -= new EventHandler(OnPlayerClosed);
		}
		#endregion

		#region Streaming notification interceptors
		/// <summary>
		/// Intercepts 'TrackStreaming' notification
		/// </summary>
		/// <param name="sender">Not used</param>
		/// <param name="e">Progression's aggregate</param>
		void OnTrackStreaming(object sender, StreamingProgressArgs e)
		{
			// Each interceptor logs entry and exit around the forward, whether or not a command is
			// set.
			Log.MethodEntry();
			if (m_executingCommand != null)
				m_executingCommand.OnTrackStreaming(sender, e);
			Log.MethodExit();
		}

        /// <summary>
        /// Intercepts 'TrackFinished' notification
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        void OnTrackFinished(object sender, EventArgs e)
        {
            Log.MethodEntry();
            if (m_executingCommand != null)
                m_executingCommand.OnTrackFinished(sender, e);
            Log.MethodExit();
        }

        /// <summary>
        /// Intercepts 'TrackPlayingError' notification
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Track's aggregate</param>
        void OnTrackPlayingError(object sender, TrackEventArgs e)
        {
            Log.MethodEntry();
            if (m_executingCommand != null)
                m_executingCommand.OnTrackPlayingError(sender, e);
            Log.MethodExit();
        }

		/// <summary>
		/// Intercepts 'RadioUrlStreaming' notification
		/// </summary>
		/// <param name="sender">Not used</param>
		/// <param name="e">Progression's aggregate</param>
		void OnRadioStreaming(object sender, StreamingProgressArgs e)
		{
			Log.MethodEntry();
			if (m_executingCommand != null)
				m_executingCommand.OnRadioStreaming(sender, e);
			Log.MethodExit();
		}

		/// <summary>
		/// Intercepts 'RadioUrlPlayingError' notification
		/// </summary>
		/// <param name="sender">Not used</param>
		/// <param name="e">Radio's aggregate</param>
		void OnRadioPlayingError(object sender, RadioEventArgs e)
		{
			Log.MethodEntry();
			if (m_executingCommand != null)
				m_executingCommand.OnRadioPlayingError(sender, e);
			Log.MethodExit();
		}

        /// <summary>
        /// Intercepts 'AudioSinkChanged' notification
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not Used</param>
        void OnAudioSinkChanged(object sender, EventArgs e)
        {
            Log.MethodEntry();
            if (m_executingCommand != null)
                m_executingCommand.OnAudioSinkChanged(sender, e);
            Log.MethodExit();
        }

        /// <summary>
        /// The closed notification is forwarded like the streaming events, with the same null
        /// guard.
        /// </summary>
        void OnPlayerClosed(object sender, EventArgs e)
        {
            Log.MethodEntry();
            if (m_executingCommand != null)
                m_executingCommand.OnPlayerClosed(sender, e);
            Log.MethodExit();
        }
        #endregion

		#region Debug
		/// <summary>
		/// Log
		/// </summary>
		[NonSerialized]
		static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
		#endregion
	}
}

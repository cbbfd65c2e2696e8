/*
 * Bridges the remote's volume keys and volume display to the PC sound controller's volume. Every
 * IVolume read and write is forwarded to m_device.SoundController.Volume. While Enabled is set,
 * that volume's change events are re-raised to this class's subscribers and mirrored onto the
 * device, which counts volume in device levels 0 to 64 for the scalar range 0 to 1. Changes tagged
 * with the structural context reach the device only after a timer delay. The cached device mute
 * and level keep an unchanged state from being sent again.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
  using System;
  using System.Threading;

  using Calbelia.Diagnostics.Log;
  using Calbelia.IO;
  using Calbelia.IO.Audio;

  public class AtlantaMediaRemoteVolume : Disposable, IVolume
  {
    /// <summary>
    /// SyncRoot and SyncEvents both lock on this instance, so state updates and handler-list
    /// changes share one lock.
    /// </summary>
    private object SyncRoot
    {
      get { return this; }
    }

    private object SyncEvents
    {
      get { return this; }
    }

    private AtlantaMediaRemoteDevice m_device;

    #region User Data

    // Keeps local information about the device volume
    private const int DeviceLevelStep = 4;
    /// <summary>
    /// Last volume level (0 to 64) and mute state sent to the device; UpdateDeviceVolume compares
    /// each event against them to decide what to send.
    /// </summary>
    private int m_deviceVolumeLevel;
    private bool m_deviceMute;

    // Enabled determines if we should listen to volume change events from the SoundController.
    private bool m_enabled;

    // This timer fires because we ignore structural audio systems volume changes
    // since they are making devices go crazy.
    private Timer m_deviceFeedbackFilterTimer;

    // Last state received from the SoundController.
    VolumeChangedArgs m_state;

    #endregion

    #region Event Data

    // Define an event handler delegate type for our volume changed event.
    private EventHandler m_volumeChanged;

    #endregion

    #region Logging

    static Log Log = new Log();

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public AtlantaMediaRemoteVolume(AtlantaMediaRemoteDevice device)
    {
      m_device = device;

      // Created with no due time, so the callback never runs until OnSoundControllerVolumeChanged
      // calls Change; it then sends whatever state m_state holds when it fires.
      m_deviceFeedbackFilterTimer =
        new Timer(
        state =>
        {
          UpdateDeviceVolume(m_state);
        });
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Stop listening to soundcontroller stuffs
        Timer timer = Interlocked.Exchange(ref m_deviceFeedbackFilterTimer, null);
        if (timer != null)
        {
          timer.Dispose();
        }

        Enabled = false;

        SoundControllerVolume.VolumeChanged -= OnSoundControllerVolumeChanged;
      }
    }

    // Guid to identify this local object
    static Guid LocalContext = Guid.NewGuid();

    #region IVolume Members

    public event EventHandler VolumeChanged
    {
      add
      {
        lock (SyncEvents)
        {
          // Removing first keeps a handler from being registered twice when it is added again.
          m_volumeChanged -= value;
          m_volumeChanged += value;
        }
        // Since the user is registered, return it to current state
        // since the value may have changed  when the
        // event handler was not setup
        value(this, new VolumeChangedArgs(Mute, Level, LevelScalar, Guid.Empty));
      }

      remove
      {
        lock (SyncEvents)
        {
          m_volumeChanged -= value;
        }
      }
    }

    public string Id
    {
      get { return "Atlanta"; }
    }

    public float Maximum
    {
      get { return SoundControllerVolume.Maximum; }
    }

    public float Minimum
    {
      get { return SoundControllerVolume.Minimum; }
    }

    public float Level
    {
      get { return SoundControllerVolume.Level; }
    }

    public float LevelScalar
    {
      get { return SoundControllerVolume.LevelScalar; }
    }

    public bool Mute
    {
      get { return SoundControllerVolume.Mute; }
    }

    public void SetLevel(float leveldB, Guid context)
    {
      SoundControllerVolume.SetLevel(leveldB, context);
    }

    public void SetLevelScalar(
      float level,
      Guid context)
    {
      SoundControllerVolume.SetLevelScalar(level, context);
    }

    public void SetMute(
      bool mute,
      Guid context)
    {
      SoundControllerVolume.SetMute(mute, context);
    }

    #endregion

    public static float IncrementLevelScalar(float level)
    {
      // First convert to saga level
      int deviceLevel = ToDevice(level);

      // Example: 0.5 maps to device level 32, steps to 36 and returns 0.5625; from 62 the step is
      // capped at 64, which returns 1.0.
      int incrementDeviceLevel = Math.Min(64, deviceLevel + DeviceLevelStep);
      return ToScalar(incrementDeviceLevel);
    }

    public static float DecrementLevelScalar(float level)
    {
      // First convert to saga level
      int deviceLevel = ToDevice(level);

      // Example: device level 3 would step to -1, so it is clamped to 0 and returns 0.
      int decrementDeviceLevel = Math.Max(0, deviceLevel - DeviceLevelStep);
      return ToScalar(decrementDeviceLevel);
    }

    #region Local Properties

    public bool Enabled
    {
      get { return m_enabled; }

      set
      {
        // Setting the same value again returns early, so the sound controller handler is never
        // subscribed twice.
        if (m_enabled == value)
        {
          return;
        }

        m_enabled = value;

        if (value)
        {
          SoundControllerVolume.VolumeChanged += OnSoundControllerVolumeChanged;
        }
        else
        {
          SoundControllerVolume.VolumeChanged -= OnSoundControllerVolumeChanged;
        }
      }
    }

    #endregion

    public void OnDeviceVolumeUp()
    {
      // A volume key also unmutes. Both calls pass LocalContext, so the resulting change events
      // are recognised as coming from this remote.
      SetMute(false, LocalContext);
      SetLevelScalar(
        IncrementLevelScalar(LevelScalar),
        LocalContext);
    }

    public void OnDeviceVolumeDown()
    {
      SetMute(false, LocalContext);
      SetLevelScalar(
        DecrementLevelScalar(LevelScalar),
        LocalContext);
    }

    public void OnDeviceToggleMute()
    {
      SetMute(!Mute, LocalContext);
    }

    #region Helper Methods

    // gets the SoundController volume
    private IVolume SoundControllerVolume
    {
      get
      {
        return m_device.SoundController.Volume;
      }
    }
    
    private Guid StructuralContext
    {
      get
      {
        return Calbelia.StreamPoint.Audio.SoundControllerVolume.StructuralContext;
      }
    }


    // Convert from (0, 1) to device units (0, 64)
    private static int ToDevice(float level)
    {
      // Example: 0.51 gives 32.64, which rounds to 33.
      return (int) Math.Round(level*64.0f);
    }

    // Convert from device units (0, 64) to (0, 1)
    private static float ToScalar(int deviceLevel)
    {
      return deviceLevel/64.0f;
    }

    private void UpdateDeviceVolume(VolumeChangedArgs args)
    {
      lock (SyncRoot)
      {
        bool currentDeviceMute = m_deviceMute;
        int currentDeviceVolumeLevel = m_deviceVolumeLevel;

        int eventLevel = ToDevice(args.LevelScalar);

        bool differentMuteVal = (currentDeviceMute != args.Mute);
        // Levels are compared in bands of four device units: a cached 20 and an incoming 22 both
        // give 5, so nothing is sent; an incoming 24 gives 6 and is sent.
        bool differentVolumeVal = ((currentDeviceVolumeLevel/4) != (eventLevel/4));
        if ((!differentMuteVal) && (!differentVolumeVal))
        {
          return;
        }

        // The cache is updated before sending, so when the device call throws
        // DeviceNotAvailableException the new values still count as sent.
        m_deviceMute = args.Mute;
        m_deviceVolumeLevel = eventLevel;

        // Update feedback thru device.
        try
        {

          // When both values changed they go out as one status update; otherwise only the changed
          // part is sent.
          if (differentMuteVal == true && differentVolumeVal == true)
          {
            m_device.UpdateVolumeStatus(eventLevel, args.Mute);
          }
          else if (differentVolumeVal == true)
          {
            m_device.UpdateVolumeLevelStatus(eventLevel);
          }
          else if (differentMuteVal == true)
          {
            m_device.UpdateMuteStatus(args.Mute);
          }
        }
        catch (DeviceNotAvailableException)
        {
        }
      }
    }

    private void RaiseVolumeChanged(EventArgs e)
    {
      EventHandler handlerCopy = null;
      lock (SyncEvents)
      {
        if (m_volumeChanged != null)
        {
          // The handler list is copied under the lock and invoked outside it, so handlers run
          // without holding the instance lock.
          handlerCopy = m_volumeChanged.Clone() as EventHandler;
        }
      }

      if (handlerCopy != null)
      {
        handlerCopy(this, e);
      }
    }

    private void OnSoundControllerVolumeChanged(object sender, EventArgs e)
    {
      // Subscribers are notified before any device feedback is sent.
      RaiseVolumeChanged(e);

      VolumeChangedArgs args = e as VolumeChangedArgs;
      lock (SyncRoot)
      {
        // Saved for the delayed timer callback.
        m_state = args;
      }

      // With feedback turned off in Configuration, only changes made through this remote's own
      // keys reach the device display.
      if (Configuration.NoVolumeFeedback == true)
      {
        // Only update IFF this is a local call.
        if( args.Context != LocalContext)
        {
          return;
        }
        // Trigger immediate update
        // Send event to device
        UpdateDeviceVolume(args);
      }
      else
      {
        if (args.Context == StructuralContext)
        {
          // Each structural change restarts a one-shot delay of VolumeFeedbackDelay, so a burst of
          // them ends in a single device update carrying the latest saved state.
          m_deviceFeedbackFilterTimer.Change( Configuration.VolumeFeedbackDelay, System.Threading.Timeout.Infinite);
        }
        else
        {

          UpdateDeviceVolume(args);
        }
      }
    }

    #endregion
   }
}

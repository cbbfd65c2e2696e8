/*
 * Keeps the user's device timeouts, contrast and My Music menu choices in a current-user profile, stored as
 * enum member names under the "Device" section and the "Menu\MyMusic" section. Each getter asks
 * the profile for the text, passing the default's name as the fallback, and parses it back into
 * the enum; any exception during the read or the parse yields the default instead. Each setter
 * reads the current value through its getter and writes only when the new value differs. It then
 * raises the static Changed event while holding a lock on the one profile object that all
 * properties share.
 */
using System;
using Calbelia.Profile;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	public class UserPreferences
	{
        /// <summary>
        /// Created once by the static initializer and shared by every property; it is also the lock
        /// object that makes each write and its Changed notification one step.
        /// </summary>
        private static IProfile m_settings = RegistryProfile.GetCurrentUser( ProductId.Current );

        private class Constants
        {
            public class DeviceSettings
            {
                public const string Section = "Device";

                public class Entry
                {
                    public const string KeypadBacklightTimeout = "KeypadBacklightTimeout";
                    
                    public const string LcdDisplayLightTimeout = "LcdDisplayLightTimeout";
                    
                    public const string SleepTimeout = "SleepTimeout";

                    public const string Contrast = "Contrast";
                }

                public class Default
                {
                    public const KeypadBacklight KeypadBacklightTimeout = KeypadBacklight.OneMinute;
                    
                    public const LcdDisplayLightDuration LcdDisplayLightTimeout = LcdDisplayLightDuration.FiveMinutes;
                    
                    public const SleepTimeout SleepTimeout = SleepTimeout.ThirtyMinutes;

                    public const Contrast Contrast = Contrast.Medium;
                }
            }

            public class Menu
            {
                public const string Section = "Menu";

                // MyMusic
                public class MyMusic
                {
                    /// <summary>
                    /// Joins the Menu section name and a backslash with "MyMusic", giving the
                    /// section path "Menu\MyMusic" used by both My Music entries.
                    /// </summary>
                    public static readonly string Section = Menu.Section + @"\" + "MyMusic";

                    public class Entry
                    {
                        public const string ArtistView = "ArtistView";
                        public const string OpenTrackAction = "OpenTrackAction";
                    }

                    public class Default
                    {
                        public const ArtistView ArtistView = ArtistView.ViewByAlbums;
                        public const OpenTrackAction OpenTrackAction = OpenTrackAction.ReplaceDJListAndPlay;
                    }
                }
            }
        }

        /// <summary>
        /// Raised only after a setter has stored a different value; the sender is the profile
        /// object and the arguments carry the new enum value.
        /// </summary>
        public static event UserPreferencesEventHandler Changed;

        #region Default values

        public static KeypadBacklight DefaultKeypadBacklight
        {
            get { return Constants.DeviceSettings.Default.KeypadBacklightTimeout; }
        }

        public static LcdDisplayLightDuration DefaultLcdDisplayLightDuration
        {
            get { return Constants.DeviceSettings.Default.LcdDisplayLightTimeout; }
        }

        public static SleepTimeout DefaultSleepTimeout
        {
            get { return Constants.DeviceSettings.Default.SleepTimeout; }
        }

        #endregion Default values

		public static ArtistView ArtistView
		{
			get 
            {
                try
                {
                    // A missing entry returns the fallback text, so the parse below then produces
                    // ViewByAlbums.
                    string selected = m_settings.GetValue(Constants.Menu.MyMusic.Section, Constants.Menu.MyMusic.Entry.ArtistView, ArtistView.ViewByAlbums.ToString());
                    // Enum.Parse throws on text that names no member, such as an empty or edited
                    // entry, and the catch below maps that to ViewByAlbums.
                    return (ArtistView)Enum.Parse( typeof(ArtistView), selected); 
                }
                catch
                {
                    // The bare catch also covers failures thrown by the profile read itself.
                    return ArtistView.ViewByAlbums;
                }
            }

			set
            {
                // This comparison calls the getter, so every assignment first reads the profile;
                // assigning the value already stored writes nothing and raises no event.
                if ( ArtistView != value )
                {
                    lock ( m_settings )
                    {
                        m_settings.SetValue(Constants.Menu.MyMusic.Section, Constants.Menu.MyMusic.Entry.ArtistView, value.ToString());
                        // Handlers run while the lock is held, so another thread assigning any
                        // preference waits until every handler has returned.
                        RaisePreferencesChanged(m_settings, new UserPreferencesEventArgs(value));
                    }
                }
            }
		}

		public static OpenTrackAction OpenTrackAction
		{
			get 
            {
                try
                {
                    // Same read-and-parse pattern as ArtistView, with ReplaceDJListAndPlay as both
                    // the fallback text and the value returned on error.
                    string selected = m_settings.GetValue(Constants.Menu.MyMusic.Section, Constants.Menu.MyMusic.Entry.OpenTrackAction, OpenTrackAction.ReplaceDJListAndPlay.ToString());
                    return (OpenTrackAction)Enum.Parse( typeof(OpenTrackAction), selected); 
                }
                catch
                {
                    return OpenTrackAction.ReplaceDJListAndPlay;
                }

            }

			set
            {
                if ( OpenTrackAction != value )
                {
                    lock ( m_settings )
                    {
                        m_settings.SetValue(Constants.Menu.MyMusic.Section, Constants.Menu.MyMusic.Entry.OpenTrackAction, value.ToString());
                        RaisePreferencesChanged(m_settings, new UserPreferencesEventArgs(value));
                    }
                }
            }
		}

		public static KeypadBacklight KeypadBacklight
		{
			get 
            {
                try
                {
                    // DefaultKeypadBacklight serves as the fallback text here and as the result in
                    // the catch, so the two cannot drift apart.
                    string selected = m_settings.GetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.KeypadBacklightTimeout, DefaultKeypadBacklight.ToString());
				    return (KeypadBacklight)Enum.Parse( typeof(KeypadBacklight), selected); 
                }
                catch
                {
                    return DefaultKeypadBacklight;
                }
            }

			set
            {
                // As with the menu preferences, an unchanged value skips both the profile write
                // and the event.
                if ( KeypadBacklight != value )
                {
                    lock ( m_settings )
                    {
                        m_settings.SetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.KeypadBacklightTimeout, value.ToString());
                        RaisePreferencesChanged(m_settings, new UserPreferencesEventArgs(value));
                    }
                }
            }
		}

		public static LcdDisplayLightDuration LcdDisplayLightDuration
		{
			get
            {
                try
                {
                    // A stored name that is not a LcdDisplayLightDuration member falls back to
                    // FiveMinutes through the catch.
                    string selected = m_settings.GetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.LcdDisplayLightTimeout, DefaultLcdDisplayLightDuration.ToString());
				    return (LcdDisplayLightDuration)Enum.Parse( typeof(LcdDisplayLightDuration), selected); 
                }
                catch
                {
                    return DefaultLcdDisplayLightDuration;
                }
            }

			set
            {
                if ( LcdDisplayLightDuration != value )
                {
                    lock ( m_settings )
                    {
                        m_settings.SetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.LcdDisplayLightTimeout, value.ToString());
                        RaisePreferencesChanged(m_settings, new UserPreferencesEventArgs(value));
                    }
                }
            }
		}

		public static SleepTimeout SleepTimeout
		{
			get
            {
                try
                {
                    // A stored name that cannot be parsed falls back to ThirtyMinutes through the
                    // catch.
                    string selected = m_settings.GetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.SleepTimeout, DefaultSleepTimeout.ToString());
				    return (SleepTimeout)Enum.Parse( typeof(SleepTimeout), selected); 
                }
                catch
                {
                    return DefaultSleepTimeout;
                }

            }

			set
            {
                if ( SleepTimeout != value )
                {
                    lock ( m_settings )
                    {
                        m_settings.SetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.SleepTimeout, value.ToString());
                        RaisePreferencesChanged(m_settings, new UserPreferencesEventArgs(value));
                    }
                }
            }
		}

		/// <summary>
		/// Contrast of the display; same read, fallback and write pattern as KeypadBacklight.
		/// </summary>
		public static Contrast Contrast
		{
			get
            {
                try
                {
                    string selected = m_settings.GetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.Contrast, Constants.DeviceSettings.Default.Contrast.ToString());
				    return (Contrast)Enum.Parse( typeof(Contrast), selected);
                }
                catch
                {
                    return Constants.DeviceSettings.Default.Contrast;
                }
            }

			set
            {
                if ( Contrast != value )
                {
                    lock ( m_settings )
                    {
                        m_settings.SetValue(Constants.DeviceSettings.Section, Constants.DeviceSettings.Entry.Contrast, value.ToString());
                        RaisePreferencesChanged(m_settings, new UserPreferencesEventArgs(value));
                    }
                }
            }
		}

        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        /// <param name="sender">Object firing the event.</param>
        /// <param name="e">Argument describing the event.</param>
        protected static void RaisePreferencesChanged(object sender, UserPreferencesEventArgs e)
        {
            // With no subscribers, a change is stored silently.
            if (Changed != null)
            {
                Changed(sender, e);
            }
        }
	}
}

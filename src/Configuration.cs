/*
 * Read-only tuning values for fast menu scrolling, data prefetch and volume feedback, taken from
 * the current product's profile. Every property calls the profile again on each access and caches
 * nothing here, passing a fixed fallback for entries that are absent. The fast menu and prefetch
 * values go through two wrappers, each bound to a single section, so a getter supplies only the
 * entry name and the default. The volume values are read from the product profile directly, using
 * the section and entry names in the nested Constants class. The feedback delay is also raised to
 * a floor.
 */
using System;
using Calbelia.Profile;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	public class Configuration
	{
        private class Constants
        {
            public class Volume
            {
                /// <summary>
                /// Section, entry names and defaults for the two volume feedback settings that the
                /// properties at the end of the class read.
                /// </summary>
                public const string Section = "Volume";

                public class Entry
                {
                    public const string NoFeedback = "NoFeedback";
                    public const string FeedbackDelay = "FeedbackDelay";
                }

                public class Default
                {
                    public const bool NoFeedback = false;
                    /// <summary>
                    /// The floor applied in VolumeFeedbackDelay sits below this default, so a
                    /// missing entry still yields 1000.
                    /// </summary>
                    public const int FeedbackDelay = 1000;
                }
            }

            public class FastMenu
            {
                public const string Section = "FastMenu";

                public class Entry
                {
                    public const string MinItemCountForFastMenu = "MinItemCountForFastMenu";
                    public const string MinDistanceToEndForFastMenu = "MinDistanceToEndForFastMenu";
                    public const string MinFastItemsCount = "MinFastItemsCount";
                    public const string FastItemCharactersCount = "FastItemCharactersCount";
                    public const string FastTransitionOffset = "FastTransitionOffset";
                    public const string MinFastWheelSpeed = "MinFastWheelSpeed";
                    public const string MinFastScrollCount = "MinFastScrollCount";
                    public const string NoScrollTimeout = "NoScrollTimeout";
                    public const string UseShortcuts = "UseShortcuts";                    
                }

                public class Default
                {
                    public const int MinItemCountForFastMenu = 100;
                    public const int MinDistanceToEndForFastMenu = 100;
                    public const int MinFastItemsCount = 1;
                    public const int FastItemCharactersCount = 1;
                    public const int FastTransitionOffset = 5;
                    public const int MinFastWheelSpeed = 10;
                    public const int MinFastScrollCount = 3;
                    public const int NoScrollTimeout = 1000;
                    public const bool UseShortcuts = true;
                }
            }

            public class Prefetch
            {
                public const string Section = "Prefetch";

                public class Entry
                {
                    public const string PrefetchDisplayCount = "PrefetchDisplayCount";
                    public const string PrefetchThresholdDisplayCount = "PrefetchThresholdDisplayCount";
                    public const string MaxItemCountPerPrefetch = "MaxItemCountPerPrefetch";
                    public const string CriticalMargin = "CriticalMargin";
                    public const string NormalMargin = "NormalMargin";
                }

                public class Default
                {
                    public const int PrefetchDisplayCount = 12;
                    public const int PrefetchThresholdDisplayCount = 2;
                    public const int MaxItemCountPerPrefetch = 20;
                    public const int CriticalMargin = 25;
                    public const int NormalMargin = 50;
                }
            }
        }

		//***********************************
		// SETTINGS


        static ISingleSectionProfile m_fastMenu = new SingleSectionProfile( ProfileRepository.CurrentProduct, Constants.FastMenu.Section );
        /// <summary>
        /// Each wrapper is bound to a single profile section ("FastMenu" or "Prefetch"), and both
        /// are created once when the class initializes.
        /// </summary>
        static ISingleSectionProfile m_prefetch = new SingleSectionProfile( ProfileRepository.CurrentProduct, Constants.Prefetch.Section );

		/// <summary>
		/// Each fast menu getter passes the entry name and the fallback returned when the entry is
		/// absent; for example, a missing MinItemCountForFastMenu reads as 100.
		/// </summary>
		public static int MinItemCountForFastMenu
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.MinItemCountForFastMenu, Constants.FastMenu.Default.MinItemCountForFastMenu ); }
		}

		public static int MinDistanceToEndForFastMenu
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.MinDistanceToEndForFastMenu, Constants.FastMenu.Default.MinDistanceToEndForFastMenu ); }
		}

		public static int MinFastItemsCount
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.MinFastItemsCount, Constants.FastMenu.Default.MinFastItemsCount ); }
		}

		public static int FastItemCharactersCount
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.FastItemCharactersCount, Constants.FastMenu.Default.FastItemCharactersCount ); }
		}

		public static int FastTransitionOffset
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.FastTransitionOffset, Constants.FastMenu.Default.FastTransitionOffset ); }
		}

		public static int MinFastWheelSpeed
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.MinFastWheelSpeed, Constants.FastMenu.Default.MinFastWheelSpeed ); }
		}

		public static int MinFastScrollCount
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.MinFastScrollCount, Constants.FastMenu.Default.MinFastScrollCount ); }
		}

		public static int NoScrollTimeout
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.NoScrollTimeout, Constants.FastMenu.Default.NoScrollTimeout ); }
		}

		/// <summary>
		/// A missing UseShortcuts entry reads as true.
		/// </summary>
		public static bool UseShortcuts
		{
			get { return m_fastMenu.GetValue( Constants.FastMenu.Entry.UseShortcuts, Constants.FastMenu.Default.UseShortcuts ); }
		}

		/// <summary>
		/// The prefetch getters work like the fast menu ones but read from the "Prefetch" section
		/// wrapper, with fallbacks of 12, 2, 20, 25 and 50.
		/// </summary>
		public static int PrefetchDisplayCount
		{
			get { return m_prefetch.GetValue( Constants.Prefetch.Entry.PrefetchDisplayCount, Constants.Prefetch.Default.PrefetchDisplayCount ); }
		}

		public static int PrefetchThresholdDisplayCount
		{
			get { return m_prefetch.GetValue( Constants.Prefetch.Entry.PrefetchThresholdDisplayCount, Constants.Prefetch.Default.PrefetchThresholdDisplayCount ); }
		}

		public static int MaxItemCountPerPrefetch
		{
			get { return m_prefetch.GetValue( Constants.Prefetch.Entry.MaxItemCountPerPrefetch, Constants.Prefetch.Default.MaxItemCountPerPrefetch ); }
		}

		public static int CriticalMargin
		{
			get { return m_prefetch.GetValue( Constants.Prefetch.Entry.CriticalMargin, Constants.Prefetch.Default.CriticalMargin ); }
		}

		public static int NormalMargin
		{
			get { return m_prefetch.GetValue( Constants.Prefetch.Entry.NormalMargin, Constants.Prefetch.Default.NormalMargin ); }
		}

		#region Volume feedback

        /// <summary>
        /// Reads the Volume section of the product profile, defaulting to false when the entry is
        /// absent.
        /// </summary>
        public static bool NoVolumeFeedback
        {
            get { return ProfileRepository.CurrentProduct.GetValue( Constants.Volume.Section, Constants.Volume.Entry.NoFeedback, Constants.Volume.Default.NoFeedback ); }
        }

        public static int VolumeFeedbackDelay
        {
            // Math.Max puts a floor of 200 on the stored value: a stored 50 gives 200, a stored
            // 1500 gives 1500, and a missing entry gives the default of 1000.
            get { return Math.Max( 200, ProfileRepository.CurrentProduct.GetValue( Constants.Volume.Section, Constants.Volume.Entry.FeedbackDelay, Constants.Volume.Default.FeedbackDelay ) ); }
        }
        #endregion Volume feedback
	}
}

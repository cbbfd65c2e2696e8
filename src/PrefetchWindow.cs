/*
 * Tracks a range of collection indexes around a centre item of a menu list, so that items near the
 * selection can be fetched before they are shown. The low and high bounds sit WindowSize away from
 * MediumIndex, and the inner thresholds sit ThresholdSize away. Both sizes are configured screen
 * counts times the stencil row count, capped at the collection size. Callers pass the newly
 * selected item to SlideUpNeeded or SlideDownNeeded and, when one returns true, call SlideUp or
 * SlideDown. Those move the centre by two thresholds and recompute all four bounds. The slide
 * tests compare item positions read from the collection, not raw indexes.
 */
using System;
using System.Runtime.CompilerServices;
using Calbelia.Win32;
using Calbelia.StreamPoint.DeviceEngine;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal sealed class PrefetchWindow
    {
        /// <summary>
        /// Read once, when the type is first used; later configuration changes are not seen.
        /// </summary>
        private static int MaxPrefetchWindowSize = Configuration.PrefetchDisplayCount;
        private static int PrefetchThresholdWindowSize = Configuration.PrefetchThresholdDisplayCount;

        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        private int m_lowIndex = 0;
        private int m_lowThreshold = 0;
        private int m_mediumIndex = 0;
        private int m_highThreshold = 0;
        private int m_highIndex = 0;
        private Atlanta.Menu.IMenuItem m_menuItem = null;

        public PrefetchWindow(Atlanta.Menu.IMenuItem menuItem)
        {
            Log.MethodEntry(menuItem);

            m_menuItem = menuItem;
            m_mediumIndex = menuItem.Index;
            CalculateLowWindow();
            CalculateHighWindow();

            Log.MethodExit();
        }

        public override string ToString()
        {
            return string.Format("[PrefetchWindow: IsFast={0}, LowIndex={1}, LowThreshold={2}, MediumIndex={3}, HighThreshold={4}, HighIndex={5}]",
                   IsFast, LowIndex, LowThreshold, MediumIndex, HighThreshold, HighIndex);
        }

        public Menu.IMenuItem MenuItem
        {
            get { return m_menuItem; }
        }

        public bool IsFast
        {
            get { return m_menuItem.IsFast; }
        }

        public bool CanSlideUp
        {
            get { return LowIndex > 0; }
        }

        public bool CanSlideDown
        {
            get { return (HighIndex < m_menuItem.Collection.Count - 1); }
        }

        public int LowIndex
        {
            get { return m_lowIndex; }
        }

        public int LowThreshold
        {
            get { return m_lowThreshold; }
        }

        public int MediumIndex
        {
            get { return m_mediumIndex; }
        }

        public int HighThreshold
        {
            get { return m_highThreshold; }
        }

        public int HighIndex
        {
            get { return m_highIndex; }
        }

        public int LowPosition
        {
            get { return m_menuItem.Collection[m_lowIndex].ItemPosition; }
        }

        public int LowPositionThreshold
        {
            get
            {
                try
                {
                    return m_menuItem.Collection[m_lowThreshold].ItemPosition;
                }
                catch (Exception exception)
                {
                    Log.Error(exception);
                    // If reading the position throws, the error is logged and the threshold index
                    // itself is returned in place of a position.
                    return m_lowThreshold;
                }
            }
        }

        public int MediumPosition
        {
            get { return m_menuItem.Collection[m_mediumIndex].ItemPosition; }
        }

        public int HighPositionThreshold
        {
            get { return m_menuItem.Collection[m_highThreshold].ItemPosition; }
        }

        public int HighPosition
        {
            get { return m_menuItem.Collection[m_highIndex].ItemPosition; }
        }

        public bool SlideUpNeeded(Atlanta.Menu.IMenuItem item)
        {
            // True only when the item is in the same collection, lies before the low threshold's
            // position, and the window does not already start at index 0.
            return (m_menuItem.CollectionId == item.CollectionId && item.ItemPosition < LowPositionThreshold && CanSlideUp);
        }

        public bool SlideDownNeeded(Atlanta.Menu.IMenuItem item)
        {
            return (m_menuItem.CollectionId == item.CollectionId && item.ItemPosition > HighPositionThreshold && CanSlideDown);
        }

        public void SlideUp()
        {
            Log.MethodEntry();

            // Moves the centre back by two threshold sizes, clamped at 0; with ThresholdSize 8,
            // MediumIndex 50 becomes 34.
            m_mediumIndex = Math.Max(0, MediumIndex - 2 * ThresholdSize);
            CalculateLowWindow();
            CalculateHighWindow();

            Log.MethodExit(ToString());
        }

        public void SlideDown()
        {
            Log.MethodEntry();

            // Example: 100 items, RowCount 4, a display count of 5 and a threshold count of 2 give
            // WindowSize 20 and ThresholdSize 8. From MediumIndex 50 the centre moves to 66,
            // giving LowIndex 46, LowThreshold 58, HighThreshold 74 and HighIndex 86.
            m_mediumIndex = Math.Min(m_menuItem.Collection.Count - 1, MediumIndex + 2 * ThresholdSize);
            CalculateLowWindow();
            CalculateHighWindow();

            Log.MethodExit(ToString());
        }

        private int WindowSize
        {
            get
            {
                // Window half-width in items: the configured screen count times rows per screen,
                // never more than the collection holds.
                int maxPrefetchDisplaySize = (MaxPrefetchWindowSize * m_menuItem.Parent.Stencil.RowCount);
                int windowSize = Math.Min(m_menuItem.Collection.Count, maxPrefetchDisplaySize);
                return windowSize;
            }
        }

        private int ThresholdSize
        {
            get
            {
                int maxPrefetchDisplaySize = (PrefetchThresholdWindowSize * m_menuItem.Parent.Stencil.RowCount);
                int windowSize = Math.Min(m_menuItem.Collection.Count, maxPrefetchDisplaySize);
                return windowSize;
            }
        }

        /// <summary>
        /// Both upper bounds are clamped to the last index, so with an empty collection they come
        /// out as -1.
        /// </summary>
        private void CalculateHighWindow()
        {
            // ThresholdSize returns 0 if MenuItem.Collection.Count is 0
            m_highIndex = Math.Min((MediumIndex + WindowSize), m_menuItem.Collection.Count - 1);
            m_highThreshold = Math.Min(MediumIndex + ThresholdSize, m_menuItem.Collection.Count - 1);
        }

        /// <summary>
        /// Both lower bounds are clamped at 0, so near the top of the list the window is just
        /// shorter on that side; nothing is added below to make up for it.
        /// </summary>
        private void CalculateLowWindow()
        {
            // ThresholdSize returns 0 if MenuItem.Collection.Count is 0
            m_lowIndex = Math.Max((MediumIndex - WindowSize), 0);
            m_lowThreshold = Math.Max(MediumIndex - ThresholdSize, 0);
        }
    }
}

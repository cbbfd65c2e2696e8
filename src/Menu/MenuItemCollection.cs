/*
 * Ordered list of menu items owned by one parent menu. Add, AddRange and Insert set the item's
 * Parent to that menu before storing it, so items added here point back at the collection's owner;
 * removing an item does not clear its Parent. Index checks go through contracts, and the backing
 * list is created on first use.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
    internal sealed class MenuItemCollection : IMenuItemCollection
    {
        private ArrayList m_menuItems;
        private IMenuBase m_parentMenu;

        /// <summary>
        /// Created on first use, so an empty collection allocates nothing.
        /// </summary>
        private ArrayList Items
        {
            get { return m_menuItems ?? (m_menuItems = new ArrayList()); }
        }

        private IMenuBase Parent
        {
            get { return m_parentMenu; }
        }

        private MenuItemCollection()
        {
        }

        public MenuItemCollection(IMenuBase parentMenu)
            : this()
        {
            m_parentMenu = parentMenu;
        }

        #region IMenuItemCollection Members

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public IMenuItem this[int index]
        {
            get
            {
                // For an empty collection the message reads [0, -1], because no index is valid.
                Require.IsTrue(
                    index >= 0 && index < Count,
                    String.Format("index {0} is out of range [0, {1}]", index, Count - 1),
                    typeof(ArgumentOutOfRangeException)
                );

                return Items[index] as IMenuItem;
            }
        }

        public IMenuItem[] ToArray()
        {
            // Copies into a typed IMenuItem array, so later changes to the collection do not
            // affect the returned array.
            return Items.ToArray(typeof(IMenuItem)) as IMenuItem[];
        }

        public bool Contains(IMenuItem menuItem)
        {
            return Items.Contains(menuItem);
        }

        public int IndexOf(IMenuItem menuItem)
        {
            return Items.IndexOf(menuItem);
        }

        /// <summary>
        /// Items must be MenuItem instances: for any other IMenuItem the cast yields null and
        /// setting Parent throws NullReferenceException. Returns the index at which the item was
        /// appended.
        /// </summary>
        public int Add(IMenuItem menuItem)
        {
            (menuItem as MenuItem).Parent = Parent;
            return Items.Add(menuItem);
        }

        public void AddRange(IMenuItem[] menuItems)
        {
            foreach (IMenuItem menuItem in menuItems)
            {
                (menuItem as MenuItem).Parent = Parent;
                Items.Add(menuItem);
            }
        }

        public void Insert(int index, IMenuItem menuItem)
        {
            // The index may equal Count, which appends: with 2 items, Insert(2, x) is valid and
            // Insert(3, x) is not.
            Require.IsTrue(
                index >= 0 && index <= Count,
                String.Format("index {0} is out of range", index),
                typeof(ArgumentOutOfRangeException)
            );

            (menuItem as MenuItem).Parent = Parent;
            Items.Insert(index, menuItem);
        }

        public void Remove(IMenuItem menuItem)
        {
            Items.Remove(menuItem);
        }

        public void RemoveAt(int index)
        {
            Require.IsTrue(
                index >= 0 && index < Count,
                String.Format("index {0} is out of range", index),
                typeof(ArgumentOutOfRangeException)
            );

            Items.RemoveAt(index);
        }

        public void Clear()
        {
            Items.Clear();
        }
        #endregion IMenuItemCollection Members
    }
}

/*
 * Keeps menu switches in a hash table keyed by their key (menu id / group id), enumerates the switch objects
 * themselves, and can extract the switches that belong to one menu.
 */
using System.Collections;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Holds <see cref="MenuSwitch"/> objects by key.
	/// </summary>
	internal class MenuSwitchList : IMenuSwitchList
	{
		#region Fields

		/// <summary>
		/// Holds <see cref="MenuSwitch"/> objects.
		/// </summary>
		private Hashtable m_menuSwitches = null;
		
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public MenuSwitchList()
		{
			m_menuSwitches = new Hashtable();
		}
		
		#region IMenuSwitchList Members

		/// <summary>
		/// <see cref="IEnumerable.GetEnumerator"/>.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Enumerates the values, so foreach can take each element as a MenuSwitch; the order
			// follows the hash table.
			return m_menuSwitches.Values.GetEnumerator();
		}

		/// <summary>
		/// <see cref="IMenuSwitchList.Count"/>.
		/// </summary>
		public int Count
		{
			get
			{
				return m_menuSwitches.Count;
			}
		}

		/// <summary>
		/// <see cref="IMenuSwitchList.Contains"/>.
		/// </summary>
		public bool Contains(MenuSwitch menuSwitch)
		{
			return m_menuSwitches.ContainsKey(menuSwitch.Key);
		}

		/// <summary>
		/// <see cref="IMenuSwitchList.Contains"/>.
		/// </summary>
		public bool Contains(string id)
		{
			return m_menuSwitches.ContainsKey(id);
		}
		
		/// <summary>
		/// <see cref="IMenuSwitchList.GetItems"/>
		/// </summary>
		public IMenuSwitchList GetItems(string menuId)
		{
			IMenuSwitchList switches = new MenuSwitchList();

			// Selects switches whose parent menu id equals menuId, so "Home/Radio" lands in the
			// list for "Home". The new list holds the same switch objects, so toggling one
			// through it changes it here too.
			foreach (MenuSwitch menuSwitch in this)
			{
				if (menuSwitch.ParentMenuId == menuId)
				{
					switches.Add(menuSwitch);
				}
			}

			return switches;
		}

		/// <summary>
		/// <see cref="IMenuSwitchList.GetItem"/>.
		/// </summary>
		public MenuSwitch GetItem(string id)
		{
			// An unknown id returns null.
			return m_menuSwitches[id] as MenuSwitch;
		}

		/// <summary>
		/// <see cref="IMenuSwitchList.Add"/>.
		/// </summary>
		public void Add(MenuSwitch menuSwitch)
		{
			// Adding a switch whose key is already present makes Hashtable.Add throw.
			m_menuSwitches.Add(menuSwitch.Key, menuSwitch);
		}

		/// <summary>
		/// <see cref="IMenuSwitchList.Remove"/>.
		/// </summary>
		public void Remove(MenuSwitch menuSwitch)
		{
			// Removes whatever is stored under this switch's key, even if it is a different
			// object.
			m_menuSwitches.Remove(menuSwitch.Key);
		}

		/// <summary>
		/// <see cref="IMenuSwitchList.Clear"/>.
		/// </summary>
		public void Clear()
		{
			m_menuSwitches.Clear();
		}
		#endregion
	}
}

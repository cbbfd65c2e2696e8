/*
 * An ordered list of IRootMenu objects kept in an ArrayList that is created on first access
 * through the RootMenus property. The index-based members check their range with DesignByContract:
 * the indexer and RemoveAt accept 0 to Count - 1, while Insert accepts 0 to Count so an item can
 * be appended at the end. Contains, IndexOf, Remove and Add pass straight to ArrayList, which
 * accepts null and duplicate entries.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Defines a collection of rootMenus.
	/// </summary>
	public sealed class RootMenuCollection : IRootMenuCollection
	{
		#region Private variables
		/// <summary>
		/// The internal list of rootMenus entries.
		/// </summary>
		ArrayList m_rootMenus;

		/// <summary>
		/// Gets the internal array of rootMenus object
		/// </summary>
		ArrayList RootMenus
		{
			// Every member reads the list through this property, so the list is never null. A
			// collection that is never used allocates no list.
			get{return m_rootMenus == null?m_rootMenus = new ArrayList():m_rootMenus;}
		}
		#endregion

		#region IRootMenuCollection Members
		/// <summary>
		/// Returns an iterator able to enumerate the menus.
		/// </summary>
		/// <returns>An IEnumerator instance.</returns>
		public IEnumerator GetEnumerator()
		{
			return RootMenus.GetEnumerator();
		}

		/// <summary>
		/// Gets rootMenus count.
		/// </summary>
		public int Count
		{
			get { return RootMenus.Count; }
		}

		/// <summary>
		/// Gets the rootMenu at the specified index.
		/// </summary>
		/// <param name="index">The  index of the rootMenu to get.</param>
		/// <returns>The rootMenu at the specified index.</returns>
		public IRootMenu this[int index]
		{
			get
			{
				// With Count 3, indices 0, 1 and 2 pass the check and 3 fails with
				// ArgumentOutOfRangeException.
				DesignByContract.Require.IsTrue(index >= 0 && index < Count,
					string.Format("index {0} is out of range", index),
					typeof(ArgumentOutOfRangeException));
				return RootMenus[index] as IRootMenu;
			}
		}

		/// <summary>
		/// Copies RootMenus in return a new array.
		/// </summary>
		/// <returns>IRootMenu[] object.</returns>
		public IRootMenu[] ToArray()
		{
			// Returns a new typed array, so changes to it do not affect the collection. An empty
			// collection gives a zero-length array.
			return RootMenus.ToArray(typeof(IRootMenu)) as IRootMenu[];
		}

		/// <summary>
		/// Determines whether the specified IRootMenu is present in the collection.
		/// </summary>
		/// <param name="rootMenu">Specified IRootMenu.</param>
		/// <returns>True if the IRootMenu is found, false otherwise.</returns>
		public bool Contains(IRootMenu rootMenu)
		{
			return RootMenus.Contains(rootMenu);
		}

		/// <summary>
		/// IRootMenu at the specified index.
		/// </summary>
		/// <param name="rootMenu">The specified IRootMenu to locate.</param>
		/// <returns>The index of the specified IRootMenu.</returns>
		public int IndexOf(IRootMenu rootMenu)
		{
			// Returns -1 when the menu is not present. With duplicates, it returns the first
			// index.
			return RootMenus.IndexOf(rootMenu);
		}

		/// <summary>
		/// Adds a new rootMenu to the collection.
		/// </summary>
		/// <param name="rootMenu">rootMenu.</param>
		/// <returns>The position into which the new IRootMenu was inserted.</returns>
		public int Add(IRootMenu rootMenu)
		{
			// ArrayList.Add returns the new index, which equals Count before the add; for example
			// 0 for the first menu.
			return RootMenus.Add(rootMenu);
		}

		/// <summary>
		/// Adds a range of items to the collection.
		/// </summary>
		/// <param name="rootMenus">An array of IRootMenu to add.</param>
		public void AddRange(IRootMenu[] rootMenus)
		{
			// Items are added in array order, and duplicates are kept. A null array throws
			// NullReferenceException in the foreach.
			foreach (IRootMenu c in rootMenus)
			{
				RootMenus.Add(c);
			}
		}

		/// <summary>
		/// Inserts a rootMenu to the collection at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index.</param>
		/// <param name="rootMenu">The IRootMenu to insert.</param>
		public void Insert(int index, IRootMenu rootMenu)
		{
			// With Count 3, indices 0 to 3 are accepted, and 3 appends the menu at the end.
			DesignByContract.Require.IsTrue(index >= 0 && index <= Count,
				string.Format("index {0} is out of range", index),
				typeof(ArgumentOutOfRangeException));
			RootMenus.Insert(index, rootMenu);
		}

		/// <summary>
		/// Removes the rootMenu from the collection.
		/// </summary>
		/// <param name="rootMenu">A IRootMenu instance.</param>
		public void Remove(IRootMenu rootMenu)
		{
			// Removes only the first matching entry. A menu that is not present is ignored without
			// error.
			RootMenus.Remove(rootMenu);
		}

		/// <summary>
		/// Removes the rootMenu at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index.</param>
		public void RemoveAt(int index)
		{
			DesignByContract.Require.IsTrue(index >= 0 && index < Count,
				string.Format("index {0} is out of range", index),
				typeof(ArgumentOutOfRangeException));
			// Later menus move down one position, so indices held by callers shift.
			RootMenus.RemoveAt(index);
		}

		/// <summary>
		/// Removes all rootMenus.
		/// </summary>
		public void Clear()
		{
			RootMenus.Clear();
		}
		#endregion
	}
}

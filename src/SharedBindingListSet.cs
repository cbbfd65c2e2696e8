/*
 * Stores shared binding lists in a hash table keyed by their Id, with lookup, membership, add and
 * remove by id. Enumeration order follows the hash table.
 */
using System.Collections;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Represents a <see cref="ISharedBindingList"/> collection sorted by id.
	/// </summary>
	sealed class SharedBindingListSet : ISharedBindingListSet
	{
		#region Fields

		/// <summary>
		/// Holds the <see cref="ISharedBindingList"/> objects collection formed with key-valurue pairs.
		/// </summary>
		private Hashtable m_bindingLists = null;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public SharedBindingListSet()
		{
			m_bindingLists = new Hashtable();
		}

		#region ISharedBindingListSet Members

		/// <summary>
		/// <see cref="IEnumerable.GetEnumerator"/>.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Enumerates the table itself, so each element is a DictionaryEntry with the id as Key
			// and the list as Value, not the list directly.
			return m_bindingLists.GetEnumerator();
		}

		/// <summary>
		/// <see cref="ISharedBindingListSet.Count"/>.
		/// </summary>
		public int Count
		{
			get
			{
				return m_bindingLists.Count;
			}
		}

		/// <summary>
		/// <see cref="ISharedBindingListSet.this"/>.
		/// </summary>
		public ISharedBindingList this[string id]
		{
			get
			{
				// An unknown id returns null instead of throwing.
				return m_bindingLists[id] as ISharedBindingList;
			}
		}

		/// <summary>
		/// <see cref="ISharedBindingListSet.Contains"/>.
		/// </summary>
		public bool Contains(ISharedBindingList bindingList)
		{
			// Membership is checked by id only, so a different list object with the same id also
			// counts as contained.
			return this.Contains(bindingList.Id);
		}

		/// <summary>
		/// <see cref="ISharedBindingListSet.Contains"/>.
		/// </summary>
		public bool Contains(string id)
		{
			return m_bindingLists.ContainsKey(id);
		}

		/// <summary>
		/// <see cref="ISharedBindingListSet.Add"/>.
		/// </summary>
		public void Add(ISharedBindingList bindingList)
		{
			// Adding a second list with an existing id, or a list with a null id, makes
			// Hashtable.Add throw.
			m_bindingLists.Add(bindingList.Id, bindingList);
		}

		/// <summary>
		/// <see cref="ISharedBindingListSet.Remove"/>.
		/// </summary>
		public void Remove(string id)
		{
			// Removing an id that is not present does nothing.
			m_bindingLists.Remove(id);
		}

		/// <summary>
		/// <see cref="ISharedBindingListSet.Clear"/>.
		/// </summary>
		public void Clear()
		{
			m_bindingLists.Clear();
		}
		#endregion
	}
}

// Stand-in for the maker's Calbelia.Collections library: an unordered set of distinct objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calbelia.Collections
{
	/// <summary>A set of distinct objects; adding another Set adds its members (union).</summary>
	public class Set : ICollection
	{
		private readonly HashSet<object> m_items = new HashSet<object>();

		public int Count { get { return m_items.Count; } }

		public bool Add(object item) { return m_items.Add(item); }

		public void Add(Set other)
		{
			if (other != null) m_items.UnionWith(other.m_items);
		}

		public bool Contains(object item) { return m_items.Contains(item); }

		public bool Remove(object item) { return m_items.Remove(item); }

		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

		public void CopyTo(Array array, int index)
		{
			foreach (object item in m_items) array.SetValue(item, index++);
		}

		public bool IsSynchronized { get { return false; } }

		public object SyncRoot { get { return this; } }
	}
}

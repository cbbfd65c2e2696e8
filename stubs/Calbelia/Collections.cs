// Stand-in for the maker's Calbelia.Collections library: an unordered set of distinct objects.
using System.Collections;
using System.Collections.Generic;

namespace Calbelia.Collections
{
	/// <summary>A set of distinct objects; adding another Set adds its members (union).</summary>
	public class Set
	{
		private readonly HashSet<object> m_items = new HashSet<object>();

		public int Count { get { return m_items.Count; } }

		public bool Add(object item) { return m_items.Add(item); }

		public void Add(Set other)
		{
			if (other != null) m_items.UnionWith(other.m_items);
		}

		public bool Contains(object item) { return m_items.Contains(item); }

		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
	}
}

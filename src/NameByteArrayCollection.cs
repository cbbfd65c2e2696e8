/*
 * Maps names to byte arrays in a hash table, with add, lookup, a membership test and a view of the
 * names.
 */
using System.Collections;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Holds byte arrays by name.
	/// </summary>
	class NameByteArrayCollection : INameByteArrayCollection
	{
		#region Fields

		private Hashtable m_collection = null;

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public NameByteArrayCollection()
		{
			m_collection = new Hashtable();
		}

		#region INameByteArrayCollection Members

		/// <summary>
		/// <see cref="INameByteArrayCollection.Count"/>
		/// </summary>
		public int Count
		{
			get { return m_collection.Count; }
		}

		/// <summary>
		/// <see cref="INameByteArrayCollection.Names"/>
		/// </summary>
		public ICollection Names
		{
			// Returns the table's live key collection, so it reflects later additions and must not
			// be enumerated while Add runs.
			get { return m_collection.Keys; }
		}

		/// <summary>
		/// <see cref="INameByteArrayCollection.Contains"/>
		/// </summary>
		public bool Contains(string name)
		{
			return m_collection.ContainsKey(name);
		}

		/// <summary>
		/// <see cref="INameByteArrayCollection.this"/>
		/// </summary>
		public byte[] this[string name]
		{
			// An unknown name gives null.
			get { return m_collection[name] as byte[]; }
		}

		/// <summary>
		/// <see cref="INameByteArrayCollection.Add"/>
		/// </summary>
		public void Add(string name, byte[] bytes)
		{
			// A duplicate or null name makes Hashtable.Add throw.
			m_collection.Add(name, bytes);
		}

		#endregion
	}
}

/*
 * Keeps character maps in a Hashtable keyed by Id. Add throws on a duplicate Id, and Remove of an
 * unknown Id does nothing. The indexer returns null for an unknown Id, and enumeration yields the
 * maps in the table's order rather than the order they were added.
 */
using System;
using System.Collections;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	#region Type CharacterMapList
	internal class CharacterMapList : ICharacterMapList
	{
		#region Declarations
		private Hashtable m_characterMaps;
		#endregion

		#region Constructor
		public CharacterMapList()
		{
			m_characterMaps = new Hashtable();
		}
		#endregion

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			// The values are enumerated in hash order, not insertion order.
			return m_characterMaps.Values.GetEnumerator();
		}
		#endregion

		#region ICharacterMapList Members
		public int Count
		{
			get { return m_characterMaps.Count; }
		}

		public bool Contains( string characterMapId )
		{
			return m_characterMaps.Contains( characterMapId );
		}

		public ICharacterMapResource this[ string characterMapId ]
		{
			get { return m_characterMaps[ characterMapId ] as ICharacterMapResource; }
		}

		public bool Contains( ICharacterMapResource characterMap )
		{
			return Contains( characterMap.Id );
		}

		public void Add( ICharacterMapResource characterMap )
		{
			// Hashtable.Add throws ArgumentException if a map with this Id is already present.
			m_characterMaps.Add( characterMap.Id, characterMap );
		}

		public void Remove( ICharacterMapResource characterMap )
		{
			m_characterMaps.Remove( characterMap.Id );
		}

		public void Clear()
		{
			m_characterMaps.Clear();
		}
		#endregion
	}
	#endregion
}

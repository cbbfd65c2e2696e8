/*
 * Holds attributes in insertion order in an ArrayList and pairs them with a memory object
 * collection built around this list at construction. Attributes can be found by position or by
 * their one-byte Key. Key lookups scan the list in order and stop at the first match, so when keys
 * repeat, the later attributes are hidden from GetFromKey and Contains(byte). Nothing here
 * enforces unique keys. Index-based members have no checks of their own; an out-of-range index
 * raises ArgumentOutOfRangeException from ArrayList.
 */
using System;
using System.Collections;

using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// The AttributeList memory model
	/// </summary>
	internal sealed class AttributeList : IAttributeList
	{
		#region Private variables
		/// <summary>
		/// Keeps insertion order and may contain duplicate keys and null entries.
		/// </summary>
		ArrayList m_attributes;

		/// <summary>
		/// Created once and never replaced, so MemoryObjects always returns the same instance.
		/// </summary>
		IMemoryObjectCollection m_memoryObjects;
		#endregion
	
		#region Public constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public AttributeList()
		{
			m_attributes = new ArrayList();
			// Assigned after m_attributes, so the list already exists when this instance is handed
			// to the memory object collection.
			m_memoryObjects = new AttributeListMemoryObjectCollection(this);
		}
		#endregion

		#region Implementation of the attribute list's methods
		/// <summary>
		/// Gets an enumerator for this collection
		/// </summary>
		/// <returns>
		/// A <see cref="IEnumerator">enumerator</see>
		/// </returns>
		public IEnumerator GetEnumerator()
		{
			return m_attributes.GetEnumerator();
		}

		/// <summary>
		/// Gets count of attributes available within this collection
		/// </summary>
		public int Count
		{
			get{return m_attributes.Count;}
		}

		/// <summary>
		/// Index accessor
		/// </summary>
		public IAttribute this[int index]
		{
			// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from ArrayList.
			// Every element is added typed as IAttribute, so the cast yields null only for a null
			// entry.
			get{return m_attributes[index] as IAttribute;}
		}
                
		/// <summary>
		/// Gets attribute by specified key
		/// </summary>
		/// <param name="key">The key of the attribute</param>
		/// <returns>
		/// An <see cref="IAttribute">IAttribute</see> instance
		/// if the specified key exists within this collection; otherwise, null
		/// </returns>
		public IAttribute GetFromKey(byte key)
		{
			// With keys 5, 7 and 5 in that order, GetFromKey(5) returns the first attribute. A
			// null entry met before a match throws NullReferenceException at attribute.Key.
			foreach (IAttribute attribute in m_attributes)
			{
				if (attribute.Key == key)
				{
					return attribute; 
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the <see cref="AttributeList">AttributeList</see>
		/// into an <see cref="IAttribute">IAttribute</see> instance
		/// </summary>
		/// <returns>An <see cref="Array">array</see>of <see cref="IAttribute">IAttribute</see> instances</returns>
		public IAttribute[] ToArray()
		{
			// Returns a new typed array; an empty list gives a zero-length array.
			return m_attributes.ToArray(typeof(IAttribute)) as IAttribute[];
		}

		/// <summary>
		/// Determines whether the specified <see cref="IAttribute">attribute</see> instance is present within this collection.
		/// if the current collection 
		/// </summary>
		/// <param name="attribute">
		/// A <see cref="IAttribute">attribute</see> 
		/// instance to check.
		/// </param>
		/// <returns>
		/// True if the <see cref="IAttribute">specified attribute</see> instance is found within this collection; otherwise, false.
		/// </returns>
		public bool Contains(IAttribute attribute)
		{			
			// Compares the attributes themselves, not their keys, so a different attribute with
			// the same key counts as absent.
			return m_attributes.Contains(attribute);
		}

		/// <summary>
		/// Determines whether the specified attribute is present within this collection.
		/// </summary>
		/// <param name="key">
		/// Key used to check for attribute existence. <p>Key represents a unique identifier of an attribute.</p>
		/// </param>
		/// <returns>
		/// True if specified attribute is found; otherwise, false.
		/// </returns>
		public bool Contains(byte key)
		{
			// Returns true exactly when GetFromKey with the same key would return an attribute.
			foreach (IAttribute attribute in m_attributes)
			{
				if (attribute.Key == key)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the index of the <see cref="IAttribute">attribute</see> within this collection. 
		/// </summary>
		/// <param name="attribute">
		/// A <see cref="IAttribute">attribute</see> instance to get its position.
		/// </param>
		/// <returns>
		/// The index of the specified <see cref="IAttribute">attribute</see>.
		/// </returns>
		public int IndexOf(IAttribute attribute)
		{
			// Returns -1 when the attribute is absent.
			return m_attributes.IndexOf(attribute);
		}

		/// <summary>
		/// Adds an <see cref="IAttribute">attribute</see> instance to this collection.
		/// </summary>
		/// <param name="attribute">
		/// A <see cref="IAttribute">attribute</see> instance to be added.
		/// </param>
		/// <returns>
		/// The current position of the <see cref="IAttribute">specified attribute</see>.
		/// </returns>
		public int Add(IAttribute attribute)
		{
			// Returns the index of the new attribute, which equals Count before the add.
			return m_attributes.Add(attribute);
		}

		/// <summary>
		/// Add an <see cref="IAttribute">array of attribute</see> instances to this collection.
		/// </summary>
		/// <param name="attributes">
		/// An array of <see cref="IAttribute">attribute</see> instances to be added.
		/// </param>
		public void AddRange(IAttribute[] attributes)
		{
			// Adds the items one at a time in array order. A null array throws
			// NullReferenceException in the foreach.
			foreach (IAttribute attribute in attributes)
			{
				Add(attribute);
			}
		}

		/// <summary>
		/// Inserts the specified <see cref="IAttribute">attribute</see> into this collection.
		/// </summary>
		/// <param name="index">
		/// The position of the item to be added.
		/// </param>
		/// <param name="attribute">
		/// An <see cref="IAttribute">attribute</see>
		/// instance.
		/// </param>
		public void Insert(int index, IAttribute attribute)
		{
			// ArrayList accepts 0 to Count, and Count appends at the end. Later items shift up by
			// one.
			m_attributes.Insert(index, attribute);
		}

		/// <summary>
		/// Removes the specified <see cref="IAttribute">attribute</see> within this collection.
		/// </summary>
		/// <param name="attribute">
		/// An <see cref="IAttribute">attribute</see> object to be removed.
		/// </param>
		public void Remove(IAttribute attribute)
		{
			// Removes only the first matching entry. An attribute that is not present is ignored
			// without error.
			m_attributes.Remove(attribute);			
		}

		/// <summary>
		/// Removes a <see cref="IAttribute">attribute</see> from a specific position within this collection.
		/// </summary>
		/// <param name="index">
		/// The position of the attribute to be removed.
		/// </param>
		public void RemoveAt(int index)
		{
			// Later attributes move down one position, so indices held elsewhere change.
			m_attributes.RemoveAt(index);						
		}

		/// <summary>
		/// Removes all <see cref="IAttribute">attribute</see> that are within this collection.
		/// </summary>
		public void Clear()
		{
			// Empties the list of attributes; the memory object collection instance is kept.
			m_attributes.Clear();
		}
		#endregion

        /// <summary>
        /// Gets memory objects collection
        /// </summary>
        public IMemoryObjectCollection MemoryObjects
        {
            get { return m_memoryObjects; }
        }
    }
}

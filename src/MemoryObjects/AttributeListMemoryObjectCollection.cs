/*
 * Presents an attribute list as a collection of memory objects for virtual memory, skipping
 * attribute 0. Every member works on a filtered list that AttributesWithoutAttribute0 rebuilds on
 * each access, and enumerates memory objects through the nested Enumerator. Reserve reserves the
 * unmapped attributes and then chains their memory objects in list order through NextMemoryObject.
 * Pointer, Pages, IsReserved and Free all go through the same filtered view.
 */
using System;
using System.Collections;
using System.Reflection;
using Pointer = Calbelia.StreamPoint.Vmm.Pointer;

using Calbelia.Collections.Generic;
using Calbelia.StreamPoint.Vmm;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
    internal sealed class AttributeListMemoryObjectCollection : IMemoryObjectCollection
    {
        /// <summary>
        /// Turns each attribute of the underlying list into its MemoryObject, yielding null where
        /// the current entry is null.
        /// </summary>
        private class Enumerator : IEnumerator
        {
            private IAttributeList m_attributes;
            private IEnumerator m_enumerator;

            internal Enumerator(IAttributeList attributes)
            {
                m_attributes = attributes;
                m_enumerator = m_attributes.GetEnumerator();
            }

            // IEnumerator of MemoryObjects
            public object Current
            {
                get
                {
                    if (m_enumerator.Current == null)
                    {
                        return null;
                    }
                    return (m_enumerator.Current as IAttribute).MemoryObject;
                }
            }
            
            public bool MoveNext()
            {
                return m_enumerator.MoveNext();
            }

            public void Reset()
            {
                m_enumerator.Reset();
            }
        }

        private IAttributeList m_attributes;

        /// <summary>
        /// Copies entries from index 1 onward into a new list. For example, 4 attributes give 3
        /// entries taken from positions 1 to 3, and 0 or 1 attributes give an empty list.
        /// </summary>
        private IAttributeList AttributesWithoutAttribute0
        {
            get
            {
                IAttributeList attributesWithoudAttribute0 = new AttributeList();
                // We filter out Attribute 0, which was considered as a convenient way to store the BindingListName
                // We actually read it here in MemoryBuilder.BuildAttributeList, and then store it as part of the MenuComponents
                for (int attributeIndex = 1; attributeIndex < m_attributes.Count; ++attributeIndex)
                {
                    attributesWithoudAttribute0.Add(m_attributes[attributeIndex]);
                }
                return attributesWithoudAttribute0;
            }
        }
        
        private AttributeListMemoryObjectCollection() { }

        public AttributeListMemoryObjectCollection(IAttributeList attributes)
        {
            m_attributes = attributes;
        }

		// IMemoryObjectCollection interface implementation

        public IEnumerator GetEnumerator()
        {
            return new Enumerator(AttributesWithoutAttribute0);
        }

		/// <summary>
		/// Equals the attribute count minus one, or 0 when the list is empty.
		/// </summary>
		public int Count
        {
            get
            {
                return AttributesWithoutAttribute0.Count;
            }
        }

		/// <summary>
		/// An empty collection counts as reserved.
		/// </summary>
		public bool IsReserved
        {
            get
            {
                foreach (IAttributeMemoryObject attributeMemoryObject in this)
                {
                    if (attributeMemoryObject.IsReserved == false)
                    {
                        return false;
                    } 
                }
                return true;
            }
        }

        /// <summary>
        /// The collection's pointer is that of the first memory object after attribute 0, or
        /// Pointer.Null when there is none.
        /// </summary>
        public Pointer Pointer
        {
            get
            {
				if (Count > 0)
                {
                    return AttributesWithoutAttribute0[0].MemoryObject.Pointer;
                }
                else
                {
                    return Pointer.Null;
                }
            }
        }

        public Collections.Set Pages
        {
            get
            {
                // The pages of every memory object are gathered into one set.
                Collections.Set pages = new Collections.Set();
                foreach (IAttributeMemoryObject attributeMemoryObject in this)
                {
                    pages.Add(attributeMemoryObject.Pages);
                }
                return pages;
            }
        }

        public void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
        {
			foreach (IAttributeMemoryObject attributeMemoryObject in this)
            {
                // Attributes that are already mapped, and any number-of-items attribute, are
                // skipped.
                if (attributeMemoryObject.IsMapped == false && attributeMemoryObject.Attribute.Key != Attribute.NumberOfItemsKey)
                {
                    attributeMemoryObject.Reserve(virtualMemory, priority);  
                }
            }

            // Each memory object is linked to the next one. With 3 entries, 0 points to 1 and 1
            // points to 2, while the last one's link is not set here.
            for (int attributeIndex = 0; attributeIndex < Count - 1; ++attributeIndex)
            {
                AttributesWithoutAttribute0[attributeIndex].MemoryObject.NextMemoryObject = AttributesWithoutAttribute0[attributeIndex + 1].MemoryObject;
            }
        }

		public void Free()
		{
            foreach (IAttributeMemoryObject attributeMemoryObject in this)
			{
                attributeMemoryObject.Free();
            }
        }

		/// <summary>
		/// Copies the memory objects into an array for the "Attributes" monitor node.
		/// </summary>
		[MonitorNodeCollection("Attributes")]
        private IAttributeMemoryObject[] AttributeList
        {
            get
            {
                ArrayList list = new ArrayList(Count);
                foreach (IAttributeMemoryObject item in this)
                {
                    list.Add(item);
                }
                return list.ToArray(typeof(IAttributeMemoryObject)) as IAttributeMemoryObject[];
            }
        }
    }
}

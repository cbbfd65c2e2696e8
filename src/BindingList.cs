/*
 * Base for ordered lists of bindings that can be chained, where each list may point to a next
 * list. FirstNotEmptyBindingList follows that chain to the first list holding any binding. The
 * binding storage is created on first use, but the memory object collection is created in the
 * constructor and given a reference back to this list. Subclasses only decide IsPrivate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Calbelia.Diagnostics.DesignByContract;

using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal abstract class BindingList : IBindingList
    {
        private List<IBinding> m_bindings;
        private IBindingList m_nextBindingList;
        private IMemoryObjectCollection m_memoryObjects;

        /// <summary>
        /// The backing list is created on first use, so a list that is never filled allocates
        /// nothing and Count reads 0.
        /// </summary>
        private List<IBinding> Bindings
        {
            get { return m_bindings ?? (m_bindings = new List<IBinding>()); }
        }

        /// <summary>
        /// Every constructor runs this one, so MemoryObjects is never null; the chaining
        /// constructor assigns the next list afterwards.
        /// </summary>
        protected BindingList()
        {
            m_nextBindingList = null;
            m_memoryObjects = new BindingListMemoryObjectCollection(this);
        }

        protected BindingList(IBindingList nextBindingList)
            : this()
        {
            m_nextBindingList = nextBindingList;
        }
        
        #region IBindingList Members

        public IEnumerator GetEnumerator()
        {
            return Bindings.GetEnumerator();
        }

        public int Count
        {
            get { return Bindings.Count; }
        }

        public IBinding this[int index]
        {
            get
            {
                // Valid indexes are 0 to Count - 1, and anything else fails the contract, which
                // names ArgumentOutOfRangeException as its exception type.
                Require.IsTrue(
                    index >= 0 && index < Count,
                    String.Format("index {0} is out of range", index),
                    typeof(ArgumentOutOfRangeException)
                );

                return Bindings[index];
            }
        }

        public IBinding[] ToArray()
        {
            return Bindings.ToArray();
        }

        public bool Contains(IBinding binding)
        {
            return Bindings.Contains(binding);
        }

        public int IndexOf(IBinding binding)
        {
            return Bindings.IndexOf(binding);
        }

        public void Add(IBinding binding)
        {
            Bindings.Add(binding);
        }

        public void AddRange(IBinding[] bindings)
        {
            // A null array throws NullReferenceException at the foreach; otherwise bindings are
            // appended in array order.
            foreach (IBinding childBinding in bindings)
            {
                Add(childBinding);
            }
        }

        public void Insert(int index, IBinding binding)
        {
            // Here the index may equal Count, which appends: with 3 bindings, Insert(3, b) is
            // allowed and Insert(4, b) is not.
            Require.IsTrue(
                index >= 0 && index <= Count,
                String.Format("index {0} is out of range", index),
                typeof(ArgumentOutOfRangeException)
            );

            Bindings.Insert(index, binding);
        }

        public void Remove(IBinding binding)
        {
            // Removes the first equal binding; a binding not in the list leaves the list
            // unchanged.
            Bindings.Remove(binding);
        }

        public void RemoveAt(int index)
        {
            Require.IsTrue(
                index >= 0 && index < Count,
                String.Format("index {0} is out of range", index),
                typeof(ArgumentOutOfRangeException)
            );

            Bindings.RemoveAt(index);
        }

        public void Clear()
        {
            Bindings.Clear();
        }

        public IBindingList NextBindingList
        {
            get { return m_nextBindingList; }
        }

        public IBindingList FirstNotEmptyBindingList
        {
            get
            {
                // The walk is recursive. For lists A (empty) -> B (empty) -> C (2 bindings),
                // asking A returns C, and if every list in the chain is empty the result is null.
                if (Bindings.Count > 0)
                {
                    return this;
                }
                else
                {
                    if (NextBindingList == null)
                    {
                        return null;
                    }

                    return NextBindingList.FirstNotEmptyBindingList;
                }
            }
        }

        #endregion IBindingList Members

        public IMemoryObjectCollection MemoryObjects
        {
            get { return m_memoryObjects; }
        }
        public abstract bool IsPrivate { get; }
    }
}

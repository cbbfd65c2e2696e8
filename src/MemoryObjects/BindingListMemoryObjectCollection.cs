/*
 * Presents a binding list as the collection of its bindings' memory objects. Reserve reserves the
 * bindings not yet mapped and chains them in list order; the last one points on to the first
 * binding of the next non-empty list in the chain, which is reserved too, so the remote reads
 * the whole chain from the first binding.
 */
using System.Collections;
using Calbelia.Collections;
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	internal sealed class BindingListMemoryObjectCollection : IMemoryObjectCollection
	{
		private IBindingList m_bindings;

		public BindingListMemoryObjectCollection(IBindingList bindings)
		{
			m_bindings = bindings;
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList memoryObjects = new ArrayList(m_bindings.Count);
			foreach (IBinding binding in m_bindings)
			{
				memoryObjects.Add(binding.MemoryObject);
			}
			return memoryObjects.GetEnumerator();
		}

		public int Count
		{
			get { return m_bindings.Count; }
		}

		public bool IsReserved
		{
			get
			{
				foreach (IBindingMemoryObject bindingMemoryObject in this)
				{
					if (bindingMemoryObject.IsReserved == false)
					{
						return false;
					}
				}
				return true;
			}
		}

		public Pointer Pointer
		{
			get { return Count > 0 ? m_bindings[0].MemoryObject.Pointer : Pointer.Null; }
		}

		public Set Pages
		{
			get
			{
				Set pages = new Set();
				foreach (IBindingMemoryObject bindingMemoryObject in this)
				{
					pages.Add(bindingMemoryObject.Pages);
				}
				return pages;
			}
		}

		public void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
		{
			foreach (IBindingMemoryObject bindingMemoryObject in this)
			{
				if (bindingMemoryObject.IsMapped == false)
				{
					bindingMemoryObject.Reserve(virtualMemory, priority);
				}
			}

			for (int index = 0; index < Count - 1; ++index)
			{
				m_bindings[index].MemoryObject.NextMemoryObject = m_bindings[index + 1].MemoryObject;
			}

			IBindingList next = m_bindings.NextBindingList == null ? null : m_bindings.NextBindingList.FirstNotEmptyBindingList;
			if (Count > 0 && next != null)
			{
				if (next.MemoryObjects.IsReserved == false)
				{
					next.MemoryObjects.Reserve(virtualMemory, priority);
				}
				m_bindings[Count - 1].MemoryObject.NextMemoryObject = next[0].MemoryObject;
			}
		}

		public void Free()
		{
			foreach (IBindingMemoryObject bindingMemoryObject in this)
			{
				bindingMemoryObject.Free();
			}
		}
	}
}

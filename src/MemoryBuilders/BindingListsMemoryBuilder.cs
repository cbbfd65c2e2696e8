/*
 * Builds the shared binding lists from a specification node. Each "BindingList" child has an id
 * and an optional ref naming the next list in its chain. A referenced list is built before the
 * list that points to it, and a list already in the set is reused instead of being rebuilt.
 * Bindings are filled from the "HardwareEvents" and "Actions" dictionaries.
 */
using System;
using System.Xml;

using Calbelia.StreamPoint.Vmm;
using Calbelia.Xml;

using TraceEventType = System.Diagnostics.TraceEventType;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    /// <summary>
    /// A memory bulder that builds MenuBindingLists
    /// </summary>
    internal sealed class BindingListsMemoryBuilder : MemoryBuilder
    {
        private BindingListsMemoryBuilder()
        {
        }

        /// <summary>
        /// Creates an BindingListsMemoryBuilderMemoryBuilder instance
		/// </summary>
		public BindingListsMemoryBuilder(
			IMediaRemoteDevice mediaRemote,
			IMediaRemoteObjects mediaRemoteObjects)
			: base(mediaRemote, mediaRemoteObjects)
		{
		}

		/// <summary>
		/// Each call starts a new set, so separate specifications never share lists.
		/// </summary>
		public override object Build(XmlNode specificationNode)
		{
			ISharedBindingListSet sharedBindingListSet = new SharedBindingListSet();
			BuildAllBindingLists(specificationNode, sharedBindingListSet);
			return sharedBindingListSet;
		}

		private void BuildAllBindingLists(XmlNode bindingListListNode, ISharedBindingListSet bindingListSet)
		{
			XmlNodeList bindingListNodes = bindingListListNode.SelectNodes("BindingList");
			foreach (XmlNode bindingListNode in bindingListNodes)
			{
				BuildSingleBindingList(bindingListListNode, bindingListNode, bindingListSet);
			}
		}

		private ISharedBindingList BuildSingleBindingList(XmlNode bindingListListNode, string bindingListId, ISharedBindingListSet bindingListSet)
		{
			return BuildSingleBindingList(bindingListListNode, bindingListListNode.SelectSingleNode(string.Format("{0}[@id='{1}']", "BindingList", bindingListId)), bindingListSet);
		}

		private ISharedBindingList BuildSingleBindingList(XmlNode bindingListListNode, XmlNode bindingListNode, ISharedBindingListSet bindingListSet)
		{
			string bindingListId = new XmlNodeHandle(bindingListNode.Attributes["id"]).GetString();
			// Returns the list that is already built. For example, when A refers to B and B
			// appears later in the XML, building A builds B, and B's own turn reuses it.
			if (bindingListSet.Contains(bindingListId) == true)
			{
                return bindingListSet[bindingListId];
			}

			ISharedBindingList bindingList;
			string nextBindingListId = new XmlNodeHandle(bindingListNode.Attributes["ref"]).GetString();
			// An empty ref makes this list the end of its chain.
			if (nextBindingListId.Length > 0)
			{
				IBindingList nextBindingList;
				if (bindingListSet.Contains(nextBindingListId) == true)
                {
                    nextBindingList = bindingListSet[nextBindingListId];
                }
                else
                {
					nextBindingList = BuildSingleBindingList(bindingListListNode, nextBindingListId, bindingListSet);
                }
				bindingList = new SharedBindingList(bindingListId, nextBindingList);
			}
			else
			{
				bindingList = new SharedBindingList(bindingListId);
			}

			// The bindings are filled after the chain link is set, using this list's own node.
			BindingListMemoryBuilder.FillBindingList(
				m_mediaRemoteObjects.Dictionaries["HardwareEvents"] as INameByteArrayCollection, 
				m_mediaRemoteObjects.Dictionaries["Actions"] as INameByteArrayCollection, 
				bindingListNode,
				bindingList);

			// The list is added only if it is not yet present.
			if (bindingListSet.Contains(bindingList) == false)
			{
			    bindingListSet.Add(bindingList);
			}
            return bindingList;
		}
    }
}

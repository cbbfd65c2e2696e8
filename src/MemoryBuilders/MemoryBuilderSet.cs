/*
 * Creates the listed memory builders for one device and its objects and indexes them by type name
 * with "MemoryBuilder" removed, so LeafMenuItemMemoryBuilder is found as "LeafMenuItem". A builder
 * can be looked up by that short name, by its Type, which is reduced the same way, or by the
 * specification node that names it in its builder attribute. Enumeration
 * yields the builders in Hashtable order, not in the order they were created.
 */
using System;
using System.Collections;
using System.Xml;
using Calbelia.Xml;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    public sealed class MemoryBuilderSet : IEnumerable
    {
        private Hashtable m_memoryBuilders;

        private MemoryBuilderSet()
        {
        }

        public MemoryBuilderSet(IMediaRemoteDevice mediaRemoteDevice, IMediaRemoteObjects mediaRemoteObjects)
        {
            m_memoryBuilders = new Hashtable();

            IMemoryBuilder[] memoryBuilders = {
                new AttributeListMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new AttributeMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new BindingListMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new BindingListsMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),

                new CharacterMapMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new CharacterMapsMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),

                new DictionariesMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new DictionaryMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),

                new LeafMenuItemMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new MenuItemCollectionMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new DJListSubmenuMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new RoomsSubmenuMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new RoomLeafMenuItemMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new DJListLeafMenuItemMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new PromptLeafMenuItemMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new RootMenuMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new PromptRootMenuMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),

                new StencilListMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects),
                new StencilMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects)
            };

            foreach (IMemoryBuilder memoryBuilder in memoryBuilders)
            {
                // Replace removes every occurrence of "MemoryBuilder" in the name, and two
                // builders that reduce to the same key make Hashtable.Add throw ArgumentException.
                m_memoryBuilders.Add(memoryBuilder.GetType().Name.Replace("MemoryBuilder", String.Empty), memoryBuilder);
            }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Enumeration yields the builders themselves, not their name keys.
            return m_memoryBuilders.Values.GetEnumerator();
        }

        #endregion

        public int Count
        {
            get { return m_memoryBuilders.Count; }
        }

        public bool Contains(string name)
        {
            return m_memoryBuilders.ContainsKey(name);
        }

        public IMemoryBuilder this[string name]
        {
            // An unknown name gives null rather than an exception, because Hashtable returns null
            // for missing keys.
            get { return m_memoryBuilders[name] as IMemoryBuilder; }
        }

        public IMemoryBuilder this[XmlNode specificationNode]
        {
            // The builder that a specification node names in its builder attribute.
            get { return this[new XmlNodeHandle(specificationNode.Attributes[Constants.Xml.Attributes.Builder]).GetString()]; }
        }

        public IMemoryBuilder this[Type type]
        {
            // Passing typeof(StencilMemoryBuilder) looks up "Stencil"; a type not in the set gives
            // null.
            get { return this[type.Name.Replace("MemoryBuilder", String.Empty)]; }
        }
    }
}

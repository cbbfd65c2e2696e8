/*
 * Device-memory block for one attribute: a key byte at offset 0, then a pointer to the next
 * attribute in the chain starting at offset 1. The attribute's resource object is placed right
 * after these four bytes, starting at the same page, so Reserve allocates both together. Pages
 * reports the pages of both, and Free releases the resource before the attribute itself.
 */
using System;
using System.ComponentModel;
using System.IO;
using Calbelia.StreamPoint.Vmm;
using Calbelia.Collections;
using Calbelia.Collections.Generic;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	[MonitorNode( "Attribute", Constants.MonitorImageIndexes.Attribute )]
	internal sealed class AttributeMemoryObject : MemoryBlock, IAttributeMemoryObject
	{
		private IAttribute m_attribute;
		private IAttributeMemoryObject m_next;
		private IResourceMemoryObject m_resource;

		private AttributeMemoryObject()
		{
		}

		public AttributeMemoryObject( IAttribute attribute )
		{
			m_attribute = attribute;
		}

		public override string ToString()
		{
			return Attribute.ToString();
		}

		override public int Size
		{
			// Counts only the key byte and the next pointer; the resource's bytes are added
			// separately when Reserve allocates.
			get { return 4; }
		}

		override public Calbelia.Collections.Set Pages
		{
			get
			{
				Calbelia.Collections.Set set = new Calbelia.Collections.Set();
				// An unmapped object reports an empty set; a mapped one reports its own page plus
				// every page of its resource.
				if ( IsMapped)
				{
					set.Add( Pointer.Page );
					set.Add( ResourceMemoryObject.Pages );
				}
				return set;
			}
		}

        public override void Reserve( IVirtualMemoryManagement virtualMemory, int priority )
        {
            int resourceSizeToAllocate;
            // Holding SyncRoot keeps the allocation and both reservations together against other
            // code that locks the same object.
            lock ( virtualMemory.SyncRoot )
            {
                // A splitable resource needs only its minimum size here, capped at one page; for
                // example, with a page size of 256, minimum 100 gives 104 bytes and minimum 400
                // gives 256.
                if ( ResourceMemoryObject.IsSplitable )
                {
                    resourceSizeToAllocate = ResourceMemoryObject.GetMinSizeToAllocate( virtualMemory );
                    Pointer = virtualMemory.Allocate( priority, Math.Min( virtualMemory.PageSize, this.Size + resourceSizeToAllocate ) );
                }
                else
                {
                    // A resource that cannot be split must fit completely within this one
                    // allocation, together with the four attribute bytes.
                    Pointer = virtualMemory.Allocate( priority, this.Size + ResourceMemoryObject.Size );
                }
                this.Pointer.Page.Reserve( this );
                // Places the resource directly after the attribute's four bytes, and does so
                // before the resource's own Reserve runs.
                this.ResourceMemoryObject.Pointer = Pointer.Create( Pointer.Page, Pointer.Offset + this.Size );
                this.ResourceMemoryObject.Reserve( virtualMemory, priority );

            }
        }

		override public void Write()
		{
            Pointer.Page.Write( this, 0, Attribute.Key );
            // The last attribute in a chain writes the null pointer in place of a next pointer.
            Pointer.Page.Write( this, 1, (byte[])(NextMemoryObject != null ? NextMemoryObject.Pointer : Pointer.Null ) );
		}

		override public void Free()
		{
			// The resource is freed first, then the attribute's own block.
			ResourceMemoryObject.Free();
			base.Free();
		}

		[ReadOnly(true), MonitorProperty("Misc.", false)]
		public IAttribute Attribute
		{
			get { return m_attribute; }
		}

		[MonitorProperty("Misc.", "Next Attribute", false), MonitorNode("Next Attribute" ), ReadOnly(true)]
		public IAttributeMemoryObject NextMemoryObject
		{
			get { return m_next; }
			set { m_next = value; }
		}

		[MonitorNode("Resource"), ReadOnly(true), MonitorProperty("Misc.", "Resource", false)]
		public IResourceMemoryObject ResourceMemoryObject
		{
			get { return m_resource; }
			set { m_resource = value; }
		}
	}
}

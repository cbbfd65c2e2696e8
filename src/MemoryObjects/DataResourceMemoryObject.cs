/*
 * A resource in virtual memory: its key byte, its length byte and its payload bytes. A resource
 * that an attribute points at is placed by the attribute, right after the attribute's own bytes,
 * and only registers itself on that page; any other resource is placed by the memory manager.
 * Text resources shorten themselves to what one page can hold when their size is asked for, so no
 * resource here needs a continuation.
 */
using System;
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
	internal class DataResourceMemoryObject : MemoryBlock, IResourceMemoryObject
	{
		private byte m_key;
		private byte[] m_payload;

		protected DataResourceMemoryObject()
		{
			m_key = Atlanta.Key.NonContinuationType.DataResource;
			m_payload = new byte[0];
		}

		public DataResourceMemoryObject(byte[] payload)
			: this(Atlanta.Key.NonContinuationType.DataResource, payload)
		{
		}

		protected DataResourceMemoryObject(byte key, byte[] payload)
		{
			m_key = key;
			m_payload = payload;
		}

		public byte Key
		{
			get { return m_key; }
			protected set { m_key = value; }
		}

		public byte[] Payload
		{
			get { return m_payload; }
			protected set { m_payload = value; }
		}

		public virtual bool IsSplitable
		{
			get { return true; }
		}

		public IResourceMemoryObject ContinuationMemoryObject
		{
			get { return null; }
		}

		public override int Size
		{
			// The key byte and the length byte come before the payload.
			get { return 2 + m_payload.Length; }
		}

		public override void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
		{
			if (IsMapped)
			{
				Pointer.Page.Reserve(this);
			}
			else
			{
				base.Reserve(virtualMemory, priority);
			}
		}

		public override void Write()
		{
			// A payload over 255 bytes (a character map) carries its own lengths in its header.
			Pointer.Page.Write(this, 0, m_key, (byte)Math.Min(m_payload.Length, byte.MaxValue));
			Pointer.Page.Write(this, 2, m_payload);
		}
	}
}

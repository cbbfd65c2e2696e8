/*
 * Pairs one hardware event byte with the actions it triggers and owns the binding's memory object.
 * ToString prints the whole mapping in hex; for example, event 0x05 with action 0x10 and parameter
 * 0x01 gives "[Binding: HardwareEvent=0x05, [Action: 0x10, 0x01]]".
 */
using System;
using System.Text;

using Calbelia.Xml;
using Calbelia.Collections.Generic;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	internal sealed class Binding : IBinding
	{
		private byte m_hardwareEvent;
		private IAction[] m_actions;
		private IBindingMemoryObject m_memoryObject;

		private Binding()
		{
			// The public constructor chains here, so every binding gets its memory object before
			// its fields are set.
			m_memoryObject = new BindingMemoryObject(this);
		}

		public Binding(byte hardwareEvent, IAction[] actions) : this()
		{
			m_hardwareEvent = hardwareEvent;
			m_actions = actions;
		}

		public override String ToString()
		{
			StringBuilder result = new StringBuilder();
			result.AppendFormat("[{0}: HardwareEvent=0x{1:X02}", GetType().Name, HardwareEvent);
			foreach (IAction action in Actions)
			{
				result.AppendFormat(", [Action: 0x{0:X02}", action.Code);
				foreach (byte parameter in action.Parameters)
				{
					result.AppendFormat(", 0x{0:X02}", parameter);
				}
				result.Append("]");
			}
			result.Append("]");
			return result.ToString();
		}

		public byte HardwareEvent
		{
			get
			{
				return m_hardwareEvent;
			}
		}

		public IAction[] Actions
		{
			get
			{
				return m_actions;
			}
		}

		public IBindingMemoryObject MemoryObject
		{
			get
			{
				return m_memoryObject;
			}
		}
	}
}

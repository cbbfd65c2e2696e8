// Stand-in for the maker's device I/O library (Calbelia.StreamPoint.IO): per-device dispatch of device events.
using System;
using System.Collections.Generic;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// Dispatches the events of one device to the handlers registered per event id.
	/// </summary>
	public sealed class EventReceiver
	{
		private static readonly Dictionary<object, EventReceiver> s_receivers = new Dictionary<object, EventReceiver>();

		private readonly object m_device;
		private readonly List<Registration> m_registrations = new List<Registration>();

		private sealed class Registration
		{
			public int EventId;
			public EventHandler Handler;
			public bool Synchronous;
		}

		private EventReceiver(object device)
		{
			m_device = device;
		}

		/// <summary>Returns the receiver of a device, made on first use.</summary>
		public static EventReceiver Get(object device)
		{
			lock (s_receivers)
			{
				EventReceiver receiver;
				if (!s_receivers.TryGetValue(device, out receiver))
				{
					receiver = new EventReceiver(device);
					s_receivers.Add(device, receiver);
				}
				return receiver;
			}
		}

		/// <summary>Removes, from every receiver, the handlers whose target is <paramref name="subscriber"/>.</summary>
		public static void Close(object subscriber)
		{
			lock (s_receivers)
			{
				foreach (EventReceiver receiver in s_receivers.Values)
				{
					receiver.m_registrations.RemoveAll(r => r.Handler.Target == subscriber);
				}
			}
		}

		/// <summary>Registers a handler for an event id.</summary>
		public void AddEvent(int eventId, EventHandler handler)
		{
			AddEvent(eventId, handler, false);
		}

		/// <summary>
		/// Registers a handler for an event id. Synchronous handlers run before the others of the
		/// same event.
		/// </summary>
		public void AddEvent(int eventId, EventHandler handler, bool synchronous)
		{
			Registration registration = new Registration();
			registration.EventId = eventId;
			registration.Handler = handler;
			registration.Synchronous = synchronous;

			lock (s_receivers)
			{
				m_registrations.Add(registration);
			}
		}

		/// <summary>
		/// Delivers an event of the device to its handlers, on the calling thread: synchronous ones
		/// first, then the others, each in registration order. A handler's exception reaches the caller.
		/// </summary>
		public void Raise(int eventId, EventArgs args)
		{
			List<Registration> targets;
			lock (s_receivers)
			{
				targets = m_registrations.FindAll(r => r.EventId == eventId && r.Synchronous);
				targets.AddRange(m_registrations.FindAll(r => r.EventId == eventId && !r.Synchronous));
			}

			foreach (Registration registration in targets)
			{
				registration.Handler(m_device, args);
			}
		}
	}

	/// <summary>
	/// Arguments of a device event: the packet bytes the device sent.
	/// </summary>
	public class EventReceivedArgs : EventArgs
	{
		private readonly byte[] m_packet;

		public EventReceivedArgs(int eventId, byte[] packet)
		{
			m_packet = packet;
		}

		/// <summary>Bytes of the packet.</summary>
		public byte[] Packet
		{
			get { return m_packet; }
		}
	}
}

/*
 * Exception type that adds no members of its own: its three constructors pass nothing, a message,
 * or a message with an inner exception to ApplicationException.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// The attribute allows instances to be serialized by formatters that require it.
	/// </summary>
	[Serializable]
	public class PhysicalMemoryException : ApplicationException
	{
		#region Constructors
		/// <summary>
		/// Initialize a new instance of <see cref="PhysicalMemoryException"/> class.
		/// </summary>
		public PhysicalMemoryException()
		{
		}

		/// <summary>
		/// Initialize a new instance of <see cref="PhysicalMemoryException"/> class with the supplied message.
		/// </summary>
		/// <param name="message">The message to use for the exception.</param>
		public PhysicalMemoryException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initialize a new instance of <see cref="PhysicalMemoryException"/> class with the supplied message
		/// and inner exception.
		/// </summary>
		/// <param name="message">The message to use for the exception.</param>
		/// <param name="inner">The inner exception to use for the exception.</param>
		public PhysicalMemoryException(string message, Exception inner)
			: base(message, inner)
		{
		}
		#endregion
	}
}

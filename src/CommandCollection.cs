/*
 * Stores device commands in a Hashtable keyed by string. Every key-based member is guarded by
 * DesignByContract checks: keys must be non-empty, Add refuses a key that is already present, and
 * Remove refuses one that is missing. Each check names the exception type raised when it fails.
 * Enumeration and CopyTo work on the values only, in Hashtable order rather than insertion order.
 */
using System;
using System.Collections;

using Calbelia.Diagnostics;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Defines a collection of commands indexed by key.
	/// </summary>
	public sealed class CommandCollection : IEnumerable
	{
		#region Private variables
		/// <summary>
		/// The internal table of commands.
		/// </summary>
		Hashtable m_commands;
		#endregion

		#region Public constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public CommandCollection()
		{
			m_commands = new Hashtable();
		}
		#endregion

		#region Collection members
		/// <summary>
		/// Returns an iterator able to enumerate the commands.
		/// </summary>
		/// <returns>An IEnumerator instance.</returns>
		public IEnumerator GetEnumerator()
		{
			// Keys are not exposed through enumeration, and the order is not the order of
			// insertion.
			return m_commands.Values.GetEnumerator();
		}

		/// <summary>
		/// Gets the command with the specified key.
		/// </summary>
		/// <param name="key">The key of the command to get.</param>
		public IMediaRemoteCommand this[string key]
		{
			get
			{
				DesignByContract.Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));
				// A key that is not present gives null from the Hashtable, so the indexer returns
				// null rather than throwing.
				return m_commands[key] as IMediaRemoteCommand;
			}
		}

		/// <summary>
		/// Gets commands count.
		/// </summary>
		public int Count
		{
			get { return m_commands.Count; }
		}

		/// <summary>
		/// Determines whether a command with the specified key is present in the collection.
		/// </summary>
		/// <param name="key">Key of the command.</param>
		/// <returns>True if the command is found, false otherwise.</returns>
		public bool Contains(string key)
		{
			DesignByContract.Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));
			return m_commands.Contains(key);
		}

		/// <summary>
		/// Removes all commands.
		/// </summary>
		public void Clear()
		{
			m_commands.Clear();
		}

		/// <summary>
		/// Adds a new command to the collection.
		/// </summary>
		/// <param name="key">Key of the command.</param>
		/// <param name="command">The command to add.</param>
		public void Add(string key, IMediaRemoteCommand command)
		{
			DesignByContract.Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));
			DesignByContract.Require.IsNotNull(command, "command");
			// Checking Contains first means Add never overwrites an entry. The indexer assignment
			// on the next line would otherwise replace an existing command silently.
			DesignByContract.Require.IsTrue(!Contains(key),
				string.Format("Command with key '{0}' already exists", key),
				typeof(InvalidOperationException));
			m_commands[key] = command;
		}

		/// <summary>
		/// Removes the command with the specified key.
		/// </summary>
		/// <param name="key">Key of the command.</param>
		public void Remove(string key)
		{
			DesignByContract.Require.IsNotEmpty(key, "key", "key incorrect", typeof(ArgumentOutOfRangeException));
			// Removing a key that is not present fails with InvalidOperationException instead of
			// silently doing nothing.
			DesignByContract.Require.IsTrue(Contains(key),
				string.Format("Command with key '{0}' does not exist", key),
				typeof(InvalidOperationException));
			m_commands.Remove(key);
		}

		/// <summary>
		/// Copies the commands to an array, starting at the specified index.
		/// </summary>
		/// <param name="array">Destination array.</param>
		/// <param name="index">Zero-based index in the destination array.</param>
		public void CopyTo(Array array, int index)
		{
			// Only values are copied. The array needs room for Count items starting at index, or
			// Hashtable throws.
			m_commands.Values.CopyTo(array, index);
		}
		#endregion
	}
}

/*
 * Contract for a set of shared binding lists addressed by id: count, lookup, membership by list or
 * by id, add, remove and clear, plus enumeration through IEnumerable. The contract does not fix
 * the element type of the enumeration. SharedBindingListSet yields DictionaryEntry pairs, so
 * callers should not cast elements straight to ISharedBindingList. Contains for a list checks only
 * its id in that implementation.
 */
using System.Collections;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Represents a <see cref="ISharedBindingList"/> collection sorted w or referenced within a collection.
	/// </summary>
	public interface ISharedBindingListSet : IEnumerable
	{
		#region Properties

		/// <summary>
		/// Gets the number of elements contained in the <see cref="ISharedBindingListSet"/>.
		/// </summary>
		/// <returns>The number of elements contained in the <see cref="ISharedBindingListSet"/>.</returns>
		int Count
		{
			// In SharedBindingListSet, this is the number of distinct ids stored.
			get;
		}

		/// <summary>
		/// Gets from the <see cref="ISharedBindingListSet"/> the <see cref="ISharedBindingList"/>
		/// corresponding to the <paramref name="id"/> for <see cref="ISharedBindingList.Id"/>
		/// in the collection.
		/// </summary>
		/// <param name="id">The id for the <see cref="ISharedBindingList.Id"/> in the collection.</param>
		/// <returns>The <see cref="ISharedBindingList"/> corresponding to <paramref name="id"/> in the collection.</returns>
		ISharedBindingList this[string id]
		{
			// SharedBindingListSet returns null for an unknown id instead of throwing, so callers
			// must test the result.
			get;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Removes the <see cref="ISharedBindingList"/> with the specified id from the set.
		/// </summary>
		/// <param name="id">The <see cref="ISharedBindingList.Id"/> of the list to remove from the set.</param>
		void Remove(string id);

		/// <summary>
		/// Determines whether the specified <see cref="ISharedBindingList"/> is present in the set.
		/// </summary>
		/// <param name="bindingList">The <see cref="ISharedBindingList"/> whose presence in the set is sought.</param>
		/// <returns>True if the specified <see cref="ISharedBindingList"/> is present in the set; false otherwise.</returns>
		bool Contains(ISharedBindingList bindingList);

		/// <summary>
		/// Determines whether the specified <see cref="ISharedBindingList"/> is present in the set.
		/// </summary>
		/// <param name="id">The <see cref="ISharedBindingList.Id"/> for whose presence in the set is sought.</param>
		/// <returns>True if an <see cref="ISharedBindingList"/> with the specified <see cref="ISharedBindingList.Id"/>
		/// is present in the set; false otherwise.</returns>
		bool Contains(string id);

		/// <summary>
		/// Adds a specified <see cref="ISharedBindingList"/> to the set.
		/// </summary>
		/// <param name="bindingList">The <see cref="ISharedBindingList"/> to add to the set.</param>
		void Add(ISharedBindingList bindingList);

		/// <summary>
		/// Removes all objects from the set.
		/// </summary>
		void Clear();
		#endregion
	}
}

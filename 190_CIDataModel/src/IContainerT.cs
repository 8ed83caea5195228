using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// A container of model items of type T, kept under their ids.
	/// </summary>
	/// <typeparam name="T">The type of the items.</typeparam>
	public interface IContainer<T> : IContainer, IEnumerable<T>
	{
		/// <summary>Adds the item under a new id, one above the highest, and returns the id.</summary>
		int Add(T item);

		/// <summary>Puts the item under the given id, in place of what was there.</summary>
		bool AddWithId(T item, int id);

		/// <summary>Gets the items under their ids.</summary>
		IReadOnlyDictionary<int, T> GetElements();

		/// <summary>The items under their ids, as <see cref="GetElements"/> (020's OpenProjectAction reads them so).</summary>
		IReadOnlyDictionary<int, T> Items { get; }

		/// <summary>Gets the item stored under the id.</summary>
		T GetValue(int id);

		/// <summary>Gets the item stored under the id, as <see cref="GetValue"/>.</summary>
		T this[int id] { get; }

		/// <summary>Removes the item.</summary>
		void Remove(T item);

		/// <summary>Finds the item stored under the id.</summary>
		bool TryGetValue(int id, out T value);
	}
}

namespace CI.DataModel
{
	/// <summary>
	/// The lookups that callers write with a ref argument or under another name: an item by id, a
	/// storage's container by its items' type.
	/// </summary>
	public static class ContainerExtensions
	{
		/// <summary>
		/// Finds the item stored under the id; where none is, the value is set to null and false comes back.
		/// </summary>
		public static bool TryGetValue<T>(this IContainer<T> container, int id, ref T value)
			where T : class
		{
			bool found = container.TryGetValue(id, out T item);
			value = item;
			return found;
		}

		/// <summary>
		/// Finds the item stored under the id (<see cref="IContainer{T}.TryGetValue"/>).
		/// </summary>
		public static bool TryGetItem<T>(this IContainer<T> container, int id, out T value)
			where T : class
		{
			return container.TryGetValue(id, out value);
		}

		/// <summary>
		/// Finds the storage's container of the type's items; where none is, the container is set to
		/// null and false comes back.
		/// </summary>
		public static bool TryGetContainer<T>(this IContainerStorage storage, ref IContainer<T> container)
			where T : class
		{
			bool found = storage.TryGetContainer<T>(out IContainer<T> stored);
			container = stored;
			return found;
		}
	}
}

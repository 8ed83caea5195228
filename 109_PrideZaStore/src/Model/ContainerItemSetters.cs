using CI.DataModel;

namespace PrideZa.Store.Model
{
	/// <summary>
	/// The names the store's appliers use to put an item into a container under its id: the item
	/// stored there before is replaced, and an id not yet stored is added.
	/// </summary>
	public static class ContainerItemSetters
	{
		/// <returns>True when the container took the item.</returns>
		public static bool Set<T>(this IContainer<T> container, T item, int id)
		{
			if (container.TryGetValue(id, out T _))
			{
				container.Remove(id);
			}

			return container.AddWithId(item, id);
		}

		public static void SetItem<T>(this IContainer<T> container, T item, int id) => container.Set(item, id);

		public static void AddOrUpdate<T>(this IContainer<T> container, T item, int id) => container.Set(item, id);

		/// <summary>
		/// The ids that the container keeps its items under.
		/// </summary>
		extension<T>(IContainer<T> container)
		{
			public System.Collections.Generic.IEnumerable<int> Keys => container.GetElements().Keys;
		}
	}
}

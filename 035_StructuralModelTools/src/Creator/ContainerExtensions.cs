using CI.DataModel;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// The container calls as the open model conversion writes them, on CI.DataModel's members.
	/// </summary>
	public static class ContainerExtensions
	{
		/// <summary>
		/// The container of the type (a storage makes its containers when they are asked for).
		/// </summary>
		public static IContainer GetTypeContainer(this IContainerStorage storage, System.Type type, bool create)
		{
			return storage.GetContainer(type);
		}

		/// <summary>
		/// Finds the item stored under the id.
		/// </summary>
		public static bool TryGet(this IContainer container, int id, out object value)
		{
			return container.TryGetValue(id, out value);
		}

		/// <summary>
		/// Finds the item stored under the id.
		/// </summary>
		public static bool TryGet<T>(this IContainer<T> container, int id, out T value)
		{
			return container.TryGetValue(id, out value);
		}

		/// <summary>
		/// The item stored under the id, or null.
		/// </summary>
		public static object GetById(this IContainer container, int id)
		{
			object value;
			return container.TryGetValue(id, out value) ? value : null;
		}

		/// <summary>
		/// Puts the item under the given id, in place of what was there.
		/// </summary>
		public static bool Add(this IContainer container, object item, int id)
		{
			return container.AddWithId(item, id);
		}

		/// <summary>
		/// The id of the item in the container; an item that is not in it is added under a new id.
		/// </summary>
		public static int GetID(this IContainer container, object item)
		{
			IModelItem modelItem = item as IModelItem;
			object stored;
			if (modelItem != null && container.TryGetValue(modelItem.Id, out stored) && ReferenceEquals(stored, item))
			{
				return modelItem.Id;
			}

			return container.Add(item);
		}

		/// <summary>
		/// The items of the container under their ids.
		/// </summary>
		extension<T>(IContainer<T> container)
		{
			public System.Collections.Generic.IReadOnlyDictionary<int, T> Items => container.GetElements();
		}
	}
}

namespace CI.DataModel
{
	/// <summary>
	/// The lookup by id that callers write with a ref argument.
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
	}
}

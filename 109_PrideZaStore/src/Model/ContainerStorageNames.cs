using System.Collections.Immutable;

namespace PrideZa.Store.Model
{
	/// <summary>
	/// The names the member store's appliers use for members of <see cref="ContainerStorageImmutable"/>.
	/// </summary>
	public static class ContainerStorageNames
	{
		/// <summary>
		/// The items of type T as they stand in this storage; another name of GetImmutableDict.
		/// </summary>
		public static ImmutableDictionary<int, T> GetDictionary<T>(this ContainerStorageImmutable storage) => storage.GetImmutableDict<T>();
	}
}

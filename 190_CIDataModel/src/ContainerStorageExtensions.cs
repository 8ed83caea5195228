using System;
using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// The container lookup by type that callers write with a create flag.
	/// </summary>
	public static class ContainerStorageExtensions
	{
		/// <summary>
		/// The type's container. A storage makes its containers when they are asked for, so the
		/// container comes back whether or not <paramref name="create"/> is set.
		/// </summary>
		public static IContainer GetContainer(this IContainerStorage storage, Type type, bool create)
		{
			return storage.GetContainer(type);
		}

		/// <summary>
		/// Finds the model's object stored under the name; false where none is.
		/// </summary>
		public static bool NamedInstanceMapTryGetValue(this IContainerStorage storage, string name, out object value)
		{
			return storage.NamedInstanceMap.TryGetValue(name, out value);
		}
	}
}

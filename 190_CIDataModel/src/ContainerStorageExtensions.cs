using System;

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
	}
}

using System;
using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// The names under which 051's ProjectService writes a state's storage into the project's:
	/// an update is a transaction, a container is found and made by its id and its item type, and
	/// the storage's settings are its named objects.
	/// </summary>
	public static class ContainerStorageNames
	{
		public static void BeginUpdate(this IContainerStorage storage, TransactionType transactionType) => storage.BeginTransaction(transactionType);

		public static void EndUpdate(this IContainerStorage storage) => storage.EndTransaction();

		public static IContainer GetItem(this IContainerStorage storage, Guid containerId) => storage.GetContainer(containerId);

		/// <summary>The storage's container of the item type, made where it has none.</summary>
		public static IContainer AddItem(this IContainerStorage storage, Type itemType, bool create) => storage.GetContainer(itemType);

		extension(IContainerStorage storage)
		{
			public IDictionary<string, object> Settings => storage.NamedInstanceMap;
		}

		extension(IContainer container)
		{
			public Type Type => container.GetContItemType();
		}

		public static void CopyFrom(this IContainer container, IContainer source) => container.Copy(source);
	}
}

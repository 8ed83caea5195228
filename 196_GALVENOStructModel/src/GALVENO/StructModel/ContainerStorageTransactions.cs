using CI.DataModel;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The names under which 020's OpenProjectAction and SaveProjectAction open a write transaction
	/// on a structural model's storage and release it again.
	/// </summary>
	public static class ContainerStorageTransactions
	{
		public static void WriteTransaction(this IContainerStorage storage) => storage.BeginTransaction(TransactionType.ReadWrite);

		public static void Dispose(this IContainerStorage storage) => storage.EndTransaction();
	}
}

using CI.DataModel;

namespace App.Actions
{
	/// <summary>
	/// Begins a transaction of the given type on the storage.
	/// </summary>
	internal static class SingletonHolder92
	{
		internal static void Invoke(IContainerStorage storage, TransactionType transactionType) => storage.BeginTransaction(transactionType);
	}
}

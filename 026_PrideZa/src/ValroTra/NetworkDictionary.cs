using CI.DataModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Opens a transaction of the container storage.</summary>
	internal static class NetworkDictionary
	{
		public static void ToggleVector(IContainerStorage storage, TransactionType transactionType)
		{
			storage.BeginTransaction(transactionType);
		}
	}
}

using CI.DataModel;

namespace App.Actions
{
	/// <summary>
	/// Ends the transaction begun last on the storage.
	/// </summary>
	internal static class SingletonHolder074
	{
		internal static void Invoke(IContainerStorage storage) => storage.EndTransaction();
	}
}

using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;

namespace SlabModeler
{
	/// <summary>
	/// The delegate holder that binds the library manager to the storage type opened before it.
	/// </summary>
	internal static class MprlStorageBinder
	{
		internal static void Bind(IMprlManager mprlManager, StorageType storageType)
		{
			((SyneLin.MprlManager.MprlManager)mprlManager).TypeOfMprlStorage = storageType;
		}
	}
}

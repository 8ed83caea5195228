using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;

namespace DetailsModeler
{
	/// <summary>
	/// The delegate holder that configures the library manager with the storage type opened before it.
	/// </summary>
	internal static class StorageConfigurator
	{
		internal static void Configure(IMprlManager mprlManager, StorageType storageType)
		{
			((SyneLin.MprlManager.MprlManager)mprlManager).TypeOfMprlStorage = storageType;
		}
	}
}

using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLibCssService;

namespace SlabModeler
{
	/// <summary>
	/// The delegate holder that opens the program's MPRL storage of the type (from the file, or the
	/// type's default file when null).
	/// </summary>
	internal static class InstanceHolder0844
	{
		internal static void Initialize(StorageType storageType, string dbFileName)
		{
			MprlSimpleService.InitializeDataStorage(storageType, dbFileName);
		}
	}
}

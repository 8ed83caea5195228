using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLibCssService;

namespace DetailsModeler
{
	/// <summary>
	/// The delegate holder that opens the program's MPRL storage of the type (from the file, or the
	/// type's default file when null).
	/// </summary>
	internal static class InstanceHolder112
	{
		internal static void Invoke(StorageType storageType, string dbFileName)
		{
			MprlSimpleService.InitializeDataStorage(storageType, dbFileName);
		}
	}
}

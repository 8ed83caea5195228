using GALVENO.Services.CheckResults;

namespace App.Actions
{
	/// <summary>
	/// Opens the saved storage file of the check results.
	/// </summary>
	internal static class StorageFileReader
	{
		internal static Perst.Storage Call(string fileName) => CheckResultStorageFactory.CreateStorage(fileName, CheckResultStorageFactory.DefaultCacheSize);
	}
}

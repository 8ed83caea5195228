using GALVENO.Services.CheckResults;

namespace App.Actions
{
	/// <summary>
	/// The check result storage saved as the root of the storage file.
	/// </summary>
	internal static class SingletonHolder65
	{
		internal static ICheckResultStorage Call(Perst.Storage storage) => (ICheckResultStorage)storage.Root;
	}
}

using GALVENO.Services.CheckResults;

namespace App.Actions
{
	/// <summary>
	/// Removes every check result that the storage holds.
	/// </summary>
	internal static class InstanceHolder1002
	{
		internal static void Invoke(ICheckResultStorage storage) => storage.Clear();
	}
}

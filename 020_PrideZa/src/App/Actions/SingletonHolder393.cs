using GALVENO.Services.CheckResults;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the storage of the member check results.
	/// </summary>
	internal static class SingletonHolder393
	{
		internal static void Invoke(SMemberCheckResults checkResults, ICheckResultStorage storage) => checkResults.CheckResultsStorage = storage;
	}
}

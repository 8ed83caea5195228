using GALVENO.Services.CheckResults;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The storage of the member check results.
	/// </summary>
	internal static class CheckResultStorageAccessor
	{
		internal static ICheckResultStorage Invoke(SMemberCheckResults checkResults) => checkResults.CheckResultsStorage;
		internal static ICheckResultStorage Call(SMemberCheckResults checkResults) => checkResults.CheckResultsStorage;
	}
}

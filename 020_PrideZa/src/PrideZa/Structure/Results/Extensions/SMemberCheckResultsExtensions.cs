using GALVENO.Services.CheckResults;

namespace PrideZa.Structure.Results.Extensions
{
	/// <summary>
	/// Reaches the storage of the member check's results (020's CloseProjectAction disposes it when a
	/// project is closed).
	/// </summary>
	public static class SMemberCheckResultsExtensions
	{
		/// <summary>
		/// The check result storage the results are kept in; null when none is open.
		/// </summary>
		public static ICheckResultStorage GetCheckResultStorage(this SMemberCheckResults checkResults)
		{
			return checkResults?.CheckResultsStorage;
		}
	}
}

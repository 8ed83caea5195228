using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the check results of the results (UpdateDirectory reads them as SMemberCheckResults, ExitAddin as CheckResults: two names of one).</summary>
	internal static class ActivatorEventArgs
	{
		internal static SMemberCheckResults UpdateDirectory(Results results)
		{
			return results.SMemberCheckResults;
		}

		internal static SMemberCheckResults ExitAddin(Results results)
		{
			return results.CheckResults;
		}
	}
}

using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the linear buckling analysis's results of the check results.</summary>
	internal static class OutlineQueue
	{
		internal static StabilityAnalysisResults UpdateDirectory(SMemberCheckResults checkResults)
		{
			return checkResults.LBA;
		}
	}
}

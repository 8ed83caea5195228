using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.Presentation.ResultsData
{
	/// <summary>
	/// The rows of the analysis results table, under the name 051's analysis view model calls:
	/// <see cref="AnalysisItemDataBuilder.Create"/> makes them, one a load case.
	/// </summary>
	public static class AnalysisResultsMapper
	{
		/// <summary>One row a load case's analysis result, named from the load cases' names.</summary>
		public static IEnumerable<AnalysisItemData> MapToAnalysisItemData(IEnumerable<AnalysisResult> results, IDictionary<int, string> loadCaseNames)
		{
			return AnalysisItemDataBuilder.Create(results, loadCaseNames);
		}
	}
}

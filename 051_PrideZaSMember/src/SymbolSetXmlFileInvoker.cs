using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the load cases' analysis results.</summary>
	internal static class SymbolSetXmlFileInvoker
	{
		internal static IEnumerable<AnalysisResult> UpdateDirectory(Dictionary<int, AnalysisResult> analysis)
		{
			return analysis.Values;
		}
	}
}

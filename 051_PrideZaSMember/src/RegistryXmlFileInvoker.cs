using System.Collections.Generic;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes the eigenvalues' rows of the buckling analysis, with their load cases' names.</summary>
	internal static class RegistryXmlFileInvoker
	{
		internal static IEnumerable<EigenValueData> UpdateDirectory(StabilityAnalysisResults results, IDictionary<int, string> loadNames)
		{
			return EigenValueDataBuilder.Create(results, loadNames);
		}
	}
}

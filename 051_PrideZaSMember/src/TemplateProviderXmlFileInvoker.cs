using System.Collections.Generic;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes the analysis results table's rows, one a load case.</summary>
	internal static class TemplateProviderXmlFileInvoker
	{
		internal static IEnumerable<AnalysisItemData> UpdateDirectory(IEnumerable<AnalysisResult> analysis, IDictionary<int, string> loadNames)
		{
			return AnalysisItemDataBuilder.Create(analysis, loadNames);
		}
	}
}

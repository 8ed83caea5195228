using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives an analysis's results by load case.</summary>
	internal static class PluginInvokerXmlFileInvoker
	{
		internal static Dictionary<int, AnalysisResult> UpdateDirectory(PlasticityAnalysisResults results)
		{
			return results.Analysis;
		}
	}
}

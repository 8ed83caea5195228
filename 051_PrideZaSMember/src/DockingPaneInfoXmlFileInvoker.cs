using System.Collections.Generic;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes the plates' results table's data (the given load cases, or all; the extremes only or every plate).</summary>
	internal static class DockingPaneInfoXmlFileInvoker
	{
		internal static PlatesResultData UpdateDirectory(IDictionary<int, PlateResult> results, IDictionary<int, string> loadNames, object generatedModel, ICalculationSettings calculationSettings, int[] selectedLoadCaseIds, bool extremeOnly)
		{
			return PlateResultDataBuilder.Create(results, loadNames, generatedModel, calculationSettings, selectedLoadCaseIds, extremeOnly);
		}
	}
}

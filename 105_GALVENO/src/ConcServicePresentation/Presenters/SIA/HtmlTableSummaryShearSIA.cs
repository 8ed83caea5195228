/*
 * Builds a one-row summary table for the SIA shear check of one combination. Table() defines five
 * columns: the design shear Vd, the check zone, the exploitation, the limit and the check result.
 * It sets converter parameters on two of them and passes the columns to SimpleTable with the
 * stored result as the only row.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA;

public class HtmlTableSummaryShearSIA : HtmlTable
{
	/// <summary>
	/// The result shown as the summary's single row.
	/// </summary>
	private IResULSShearOneCombiSIA actResult;

	public HtmlTableSummaryShearSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources)
		: base(resources)
	{
		this.actResult = actResult;
	}

	public override SimpleTable Table()
	{
		TableColumnDefinition ved_ = new TableColumnDefinition("ved", ProtocolHelpersCs.WriteSubscriptValue("V", "d"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation);
		// This column uses ShearConvertor with the parameter "checkzone" set on the next line, not
		// a unit converter.
		TableColumnDefinition Reduction_ = new TableColumnDefinition("Reduction", Resources.DictionaryConcreteResultsSiaString_ShearCheckZone, new ShearConvertor(), Resources.DictionaryConcreteResultsSiaString_ShearCheckZoneExplanation);
		Reduction_.ConverterParameter = "checkzone";
		// Both the exploitation column and the limit column use CheckValueConverter but read the
		// different keys "CheckValue" and "LimitCheckValue".
		TableColumnDefinition CheckValue_ = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
		TableColumnDefinition LimitCheckValue_ = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
		TableColumnDefinition Result_ = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
		// Setting the parameter after the column is created is enough, because the column object
		// is only handed to SimpleTable below.
		ved_.ConverterParameter = "Vz";
		List<TableColumnDefinition> col = new List<TableColumnDefinition> { ved_, Reduction_, CheckValue_, LimitCheckValue_, Result_ };
		// The stored result is the only row, so the table always has exactly one data line.
		List<object> listOfItems = new List<object> { actResult };
		if (listOfItems.Count == 0)
		{
			return null;
		}
		return new SimpleTable(listOfItems, col);
	}
}

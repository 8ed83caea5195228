/*
 * Builds a one-row summary table for the SIA torsion check of one combination. The constructor
 * keeps the torsion result, and Table() defines four columns: the design torque Td, the
 * exploitation, the limit and the check result. It passes them to SimpleTable with that result as
 * the single row.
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

public class HtmlTableSummaryTorsionSIA : HtmlTable
{
	/// <summary>
	/// A torsion result rather than the shear result used by the other summary table.
	/// </summary>
	private IResULSTorsionOneCombiSIA actResult;

	public HtmlTableSummaryTorsionSIA(IResULSTorsionOneCombiSIA actResult, ResourceDictionary resources)
		: base(resources)
	{
		this.actResult = actResult;
	}

	public override SimpleTable Table()
	{
		// The dotted key "Fd.Mx" is shown with a Td header and BendMomentConverter.
		TableColumnDefinition Fd_Mx_ = new TableColumnDefinition("Fd.Mx", ProtocolHelpersCs.WriteSubscriptValue("T", "d"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteTEdExplanation);
		TableColumnDefinition CheckValue_ = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
		TableColumnDefinition LimitCheckValue_ = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
		TableColumnDefinition Result_ = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
		// BendMomentConverter receives "Mx" for this column, which is set before the column list
		// is built.
		Fd_Mx_.ConverterParameter = "Mx";
		List<TableColumnDefinition> col = new List<TableColumnDefinition> { Fd_Mx_, CheckValue_, LimitCheckValue_, Result_ };
		// The stored result forms the only row.
		List<object> listOfItems = new List<object> { actResult };
		if (listOfItems.Count == 0)
		{
			return null;
		}
		return new SimpleTable(listOfItems, col);
	}
}

/*
 * Builds a one-row HTML protocol table of the concrete-side intermediate values of one SIA shear
 * result. The constructor keeps the result object, and Table() defines five columns and passes
 * them to SimpleTable with that object as the single row. The columns are α, εv, kd, kc and τcd,
 * each with its own unit converter and explanation string.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA;

public class HtmlTableShearIntermediateResultsConcreteSIA : HtmlTable
{
	/// <summary>
	/// The result shown as the table's only row; it is read only when Table() is called.
	/// </summary>
	private IResULSShearOneCombiSIA actResult;

	public HtmlTableShearIntermediateResultsConcreteSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources)
		: base(resources)
	{
		this.actResult = actResult;
	}

	public override SimpleTable Table()
	{
		// Each column is given a key, a header, a converter for the value's unit and an
		// explanation string from Resources.
		TableColumnDefinition alpha_ = new TableColumnDefinition("alpha", "α", new AngleConverter(), Resources.DictionaryConcreteResultsSiaString_ShearAlphaExplanation);
		TableColumnDefinition epsilonv_ = new TableColumnDefinition("epsilonv", ProtocolHelpersCs.WriteSubscriptValue("ε", "v"), new StrainConverter(), Resources.DictionaryConcreteResultsSiaString_ShearEpsilonvExplanation);
		TableColumnDefinition kd_ = new TableColumnDefinition("kd", ProtocolHelpersCs.WriteSubscriptValue("k", "d"), new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_ShearKdExplanation);
		TableColumnDefinition kc_ = new TableColumnDefinition("kc", ProtocolHelpersCs.WriteSubscriptValue("k", "c"), new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_ShearKcExplanation);
		TableColumnDefinition tcd_ = new TableColumnDefinition("tcd", ProtocolHelpersCs.WriteSubscriptValue("τ", "cd"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_ShearTcdExplanation);
		// The columns are passed to SimpleTable in this order.
		List<TableColumnDefinition> col = new List<TableColumnDefinition> { alpha_, epsilonv_, kd_, kc_, tcd_ };
		// The row list always holds exactly the stored result, even when that result is null.
		List<object> listOfItems = new List<object> { actResult };
		if (listOfItems.Count == 0)
		{
			return null;
		}
		return new SimpleTable(listOfItems, col);
	}
}

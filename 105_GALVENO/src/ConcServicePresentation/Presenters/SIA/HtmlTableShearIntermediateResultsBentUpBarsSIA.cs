/*
 * Builds a one-row HTML protocol table of the intermediate values for bent-up bars in one SIA
 * shear result. The constructor keeps the result object, and Table() later defines five columns
 * and passes them to SimpleTable with that object as the only row. Each column pairs a key, a
 * header, a unit converter and an explanation string.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA;

public class HtmlTableShearIntermediateResultsBentUpBarsSIA : HtmlTable
{
	/// <summary>
	/// The result whose values fill the single row; it is read only when Table() runs.
	/// </summary>
	private IResULSShearOneCombiSIA actResult;

	public HtmlTableShearIntermediateResultsBentUpBarsSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources)
		: base(resources)
	{
		this.actResult = actResult;
	}

	public override SimpleTable Table()
	{
		// The headers are built by WriteSubscriptValue from a base symbol and a subscript, so "n"
		// with "b" gives the header for nb.
		TableColumnDefinition n_b_ = new TableColumnDefinition("nb", ProtocolHelpersCs.WriteSubscriptValue("n", "b"), new CoeffConverter(), Resources.DictionaryConcreteResultsString_ShearnbExplanation);
		TableColumnDefinition a_sw_b_ = new TableColumnDefinition("asw_b", ProtocolHelpersCs.WriteSubscriptValue("a", "swb"), new PLL_LConverter(), Resources.DictionaryConcreteResultsString_ShearAswbExplanation);
		TableColumnDefinition beta_b_ = new TableColumnDefinition("betab", ProtocolHelpersCs.WriteSubscriptValue("β", "b"), new AngleConverter(), Resources.DictionaryConcreteResultsEc2_ShearAlfaExplanation);
		TableColumnDefinition c_ = new TableColumnDefinition("c", "c", new PLConverter(), Resources.DictionaryConcreteResultsString_ShearCExplanation);
		TableColumnDefinition v_Rds_b_ = new TableColumnDefinition("vrds_b", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,sb"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ShearVRdsbExplanation);
		// The order of this list is the order in which the columns are handed to SimpleTable.
		List<TableColumnDefinition> col = new List<TableColumnDefinition> { n_b_, a_sw_b_, beta_b_, c_, v_Rds_b_ };
		// The stored result is added as given, so a null actResult still yields a list with one
		// element.
		List<object> listOfItems = new List<object> { actResult };
		if (listOfItems.Count == 0)
		{
			return null;
		}
		return new SimpleTable(listOfItems, col);
	}
}

/*
 * Builds a one-row table of the SIA torsion resistance values for one combination. Table() lists
 * the design torque Td next to TRd,c, TRd,s and TRd, which are all converted with
 * BendMomentConverter. It passes the columns to SimpleTable with the stored torsion result as the
 * single row.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA;

public class HtmlTableTorsionForcesSIA : HtmlTable
{
	/// <summary>
	/// The torsion result whose values fill the row.
	/// </summary>
	private IResULSTorsionOneCombiSIA actResult;

	public HtmlTableTorsionForcesSIA(IResULSTorsionOneCombiSIA actResult, ResourceDictionary resources)
		: base(resources)
	{
		this.actResult = actResult;
	}

	public override SimpleTable Table()
	{
		TableColumnDefinition Fd_Mx_ = new TableColumnDefinition("Fd.Mx", ProtocolHelpersCs.WriteSubscriptValue("T", "d"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteTEdExplanation);
		// The key "trdmax" is shown under the header TRd,c.
		TableColumnDefinition Trdmax_ = new TableColumnDefinition("trdmax", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,c"), new BendMomentConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionTRdcExplanation);
		TableColumnDefinition Trds_ = new TableColumnDefinition("trds", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd,s"), new BendMomentConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionTRdsExplanation);
		TableColumnDefinition Trd_ = new TableColumnDefinition("trd", ProtocolHelpersCs.WriteSubscriptValue("T", "Rd"), new BendMomentConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionTRdExplanation);
		// The same "Mx" parameter as in the torsion summary table is set, only on the Td column.
		Fd_Mx_.ConverterParameter = "Mx";
		List<TableColumnDefinition> col = new List<TableColumnDefinition> { Fd_Mx_, Trdmax_, Trds_, Trd_ };
		// The single row is the stored result, so the table has one data line.
		List<object> listOfItems = new List<object> { actResult };
		if (listOfItems.Count == 0)
		{
			return null;
		}
		return new SimpleTable(listOfItems, col);
	}
}

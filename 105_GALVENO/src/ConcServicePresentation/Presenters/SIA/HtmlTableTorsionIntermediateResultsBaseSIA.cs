/*
 * Builds a one-row HTML protocol table of the base intermediate values of the SIA torsion check
 * for one combination: A_k, u_k, t_k, a_sw, A_sl and A_sp. There is no row adapter; the result
 * object itself is the only row. So the column keys "ak", "uk", "tk", "asw", "asl" and "asp" must
 * match the members that IResULSTorsionOneCombiSIA exposes. Each column chooses its own unit
 * converter.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlTableTorsionIntermediateResultsBaseSIA : HtmlTable
	{
		/// <summary>
		/// Torsion result for one combination, used unchanged as the table row.
		/// </summary>
		private IResULSTorsionOneCombiSIA actResult = null;

		public HtmlTableTorsionIntermediateResultsBaseSIA(IResULSTorsionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// A_k, A_sl and A_sp use PLLConverter, u_k and t_k use PLConverter, and a_sw alone
			// uses PLL_LConverter.
			TableColumnDefinition columnAk = new TableColumnDefinition("ak", ProtocolHelpersCs.WriteSubscriptValue("A","k"), new PLLConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionAkExplanation);
			TableColumnDefinition columnUk = new TableColumnDefinition("uk", ProtocolHelpersCs.WriteSubscriptValue("u","k"), new PLConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionUkExplanation);
			TableColumnDefinition columnTk = new TableColumnDefinition("tk", ProtocolHelpersCs.WriteSubscriptValue("t", "k"), new PLConverter(), Resources.DictionaryConcreteResultsSiaString_TorsionTkExplanation);
			TableColumnDefinition columnAsw = new TableColumnDefinition("asw", ProtocolHelpersCs.WriteSubscriptValue("a", "sw"), new PLL_LConverter(), Resources.DictionaryConcreteResultsString_TorsionAswExplanation);
			TableColumnDefinition columnAsl = new TableColumnDefinition("asl", ProtocolHelpersCs.WriteSubscriptValue("A", "sl"), new PLLConverter(), Resources.DictionaryConcreteResultsString_TorsionAslExplanation);
			TableColumnDefinition columnAsp = new TableColumnDefinition("asp", ProtocolHelpersCs.WriteSubscriptValue("A", "sp"), new PLLConverter(), Resources.DictionaryConcreteResultsString_TorsionAspExplanation);

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				columnAk,
				columnUk,
				columnTk,
				columnAsw,
				columnAsl,
				columnAsp
			};

			// The result object is added directly, so its member names, not a view model, decide
			// what the columns show.
			List<object> results = new List<object>
			{
				this.actResult
			};

			return results.Count == 0 ? null : new SimpleTable(results, columns);
		}
	}
}

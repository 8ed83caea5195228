/*
 * Builds a one-row HTML protocol table of intermediate values from a single ULS detailing result:
 * section width, effective depth, concrete area, and steel and concrete strengths. Table() creates
 * eight columns, each from a key, a subscripted header and a converter, and hands them to
 * SimpleTable with the stored result.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	/// <summary>
	/// Presenter for IResULSDetailingOneCombiSIA. Construct it with the result and the resources,
	/// then call Table().
	/// </summary>
	public class HtmlTableDetailingIntermediateResultsSIA : HtmlTable
	{
		private IResULSDetailingOneCombiSIA actResult;

		public HtmlTableDetailingIntermediateResultsSIA(IResULSDetailingOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		#region Overrides from Table abstract class
		/// <summary>
		/// Creates a table with data.
		/// </summary>
		public override SimpleTable Table()
		{
			// These columns use the three-argument form, so none of them carries an explanation
			// text. Width and depth use PLConverter, the area uses PLLConverter and the five
			// strengths use StressConverter.
			var columnDefinitionBw = new TableColumnDefinition("bw", ProtocolHelpersCs.WriteSubscriptValue("b", "w"), new PLConverter());
			var columnDefinitiond = new TableColumnDefinition("d", "d", new PLConverter());
			var columnDefinitionac = new TableColumnDefinition("ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"), new PLLConverter());
			var columnDefinitionfyk = new TableColumnDefinition("fyk", ProtocolHelpersCs.WriteSubscriptValue("f", "yk"), new StressConverter());
			var columnDefinitionfyd = new TableColumnDefinition("fyd", ProtocolHelpersCs.WriteSubscriptValue("f", "yd"), new StressConverter());
			var columnDefinitionfck = new TableColumnDefinition("fck", ProtocolHelpersCs.WriteSubscriptValue("f", "ck"), new StressConverter());
			var columnDefinitionfctm = new TableColumnDefinition("fctm", ProtocolHelpersCs.WriteSubscriptValue("f", "ctm"), new StressConverter());
			var columnDefinitionfcd = new TableColumnDefinition("fcd", ProtocolHelpersCs.WriteSubscriptValue("f", "cd"), new StressConverter());

			List<TableColumnDefinition> columnList = new List<TableColumnDefinition>
			{
				columnDefinitionBw,
				columnDefinitiond,
				columnDefinitionac,
				columnDefinitionfyk,
				columnDefinitionfyd,
				columnDefinitionfck,
				columnDefinitionfctm,
				columnDefinitionfcd
			};
			// Unlike the other tables here, rows is typed object rather than dynamic. It always
			// holds just the one result, so the count check below always reaches the SimpleTable
			// branch.
			List<object> rows = new List<object>
			{
				actResult
			};

			if (rows.Count == 0)
			{
				return null;
			}
			else
			{
				return new SimpleTable(rows, columnList);
			}
		}
		#endregion
	}
}

/*
 * Describes a results table over one reinforcement fatigue point with six columns: As, Ap, Фs, Фp,
 * ξ and η. Table builds fresh column definitions on each call, pairs them with a list holding only
 * the stored point, and returns a new SimpleTable.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableReinfEta : HtmlTable
	{
		/// <summary>
		/// Assigned once by the constructor; it is the sole item of the table.
		/// </summary>
		private IReinforcementFatiguePoint reinforcementFatiguePoint;

		public HtmlTableReinfEta(ResourceDictionary resources,
			IReinforcementFatiguePoint reinforcementFatiguePoint) : base(resources)
		{
			this.reinforcementFatiguePoint = reinforcementFatiguePoint;
		}

		public override SimpleTable Table()
		{
			// As and Ap share PLLConverter, Фs and Фp share PLConverter, and ξ and η share
			// CoeffConverter. The first four headers are a symbol with a subscript, while the last
			// two are plain Greek letters.
			TableColumnDefinition column_As = new TableColumnDefinition("As",
				ProtocolHelpersCs.WriteSubscriptValue("A",
					"s"),
				new PLLConverter(),
				Resources.AsDescr);
			TableColumnDefinition column_Ap = new TableColumnDefinition("Ap",
				ProtocolHelpersCs.WriteSubscriptValue("A",
					"p"),
				new PLLConverter(),
				Resources.ApDescr);
			TableColumnDefinition column_Phis = new TableColumnDefinition("Phis",
				ProtocolHelpersCs.WriteSubscriptValue("Ф",
					"s"),
				new PLConverter(),
				Resources.PhisDescr);
			TableColumnDefinition column_Phip = new TableColumnDefinition("Phip",
				ProtocolHelpersCs.WriteSubscriptValue("Ф",
					"p"),
				new PLConverter(),
				Resources.PhipDescr);
			TableColumnDefinition column_Ksi= new TableColumnDefinition("Ksi",
				"ξ",
				new CoeffConverter(),
				Resources.KsiDescr);
			TableColumnDefinition column_Eta = new TableColumnDefinition("Eta",
				"η",
				new CoeffConverter(),
				Resources.EtaDescr);

			// Columns are added in the order As, Ap, Фs, Фp, ξ, η, and that is the order passed to
			// SimpleTable.
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();

			columnDefinitions.Add(column_As);
			columnDefinitions.Add(column_Ap);
			columnDefinitions.Add(column_Phis);
			columnDefinitions.Add(column_Phip);
			columnDefinitions.Add(column_Ksi);
			columnDefinitions.Add(column_Eta);

			var items = new List<object>();
			// Exactly one entry, the stored point, even when it is null.
			items.Add(reinforcementFatiguePoint);

			if (items.Count == 0)
				return null;

			return new SimpleTable(items,columnDefinitions);
		}
	}
}

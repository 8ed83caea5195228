/*
 * Builds a report table of SIA section capacities in which every load combination takes up two
 * rows. Table defines nine columns bound by property name to ColumnSectionCapacityVM. It fills the
 * rows from PrepareSectionCapacityList and returns null when that list is empty. The helper sorts
 * the combinations by descending CheckValue and numbers them. It splits each combination into an
 * Fu1 row and an Fu2 row, and most column headers stack two labels to match the pair.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableColumnSectionCapacitySIA : HtmlTable
	{
		/// <summary>
		/// Result set read each time Table is called; assigned only in the constructor.
		/// </summary>
		private ResULSDiagramCapacitySIA resULSDiagramCapacitySIA;

		public HtmlTableColumnSectionCapacitySIA(ResourceDictionary resources, ResULSDiagramCapacitySIA resULSDiagramCapacitySIA) : base(resources)
		{
			this.resULSDiagramCapacitySIA = resULSDiagramCapacitySIA;
		}

		public override SimpleTable Table()
		{
			// Each header joins two subscripted labels with a slash and a line break. The
			// ?.ToString() makes a null label an empty part of the string instead of throwing.
			string nedFu1Fu2 = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed")?.ToString() + "/" + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("N", "Ed")?.ToString();
			string curvatureMed = ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y")?.ToString() + "/" + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "0,y")?.ToString();
			string curvatureMzd = ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z")?.ToString() + "/" + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "0,z")?.ToString();
			string nrdFu1Fu2 = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed2")?.ToString() + "/" + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("N", "Ed1")?.ToString();
			string mrydFu1Fu2 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y2")?.ToString() + "/" + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y1")?.ToString();
			string mrzdFu1Fu2 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z2")?.ToString() + "/" + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z1")?.ToString();

			// Binding names come from nameof on ColumnSectionCapacityVM, so renaming a property
			// there keeps these columns bound. Each converter formats the value of its own column.
			TableColumnDefinition extremes = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Extreme), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExtremeName);
			TableColumnDefinition n = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.N), nedFu1Fu2,
				new ForceConverter());
			TableColumnDefinition my = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.My), curvatureMed,
				new BendMomentConverter());
			TableColumnDefinition mz = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Mz), curvatureMzd,
				new BendMomentConverter());
			TableColumnDefinition nRd = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.NRd), nrdFu1Fu2,
				new ForceConverter());
			TableColumnDefinition mry = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.MRy), mrydFu1Fu2,
				new BendMomentConverter());
			TableColumnDefinition mrz = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.MRz), mrzdFu1Fu2,
				new BendMomentConverter());
			TableColumnDefinition utilization = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.CheckValue), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation,
				new CheckValueConverter());
			TableColumnDefinition result = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Result), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck,
				new CheckResultConverter(), null, "");
			// Columns are passed to SimpleTable in the order of these Add calls.
			List<TableColumnDefinition> tableColumnDefinitions = new List<TableColumnDefinition>();
			tableColumnDefinitions.Add(extremes);
			tableColumnDefinitions.Add(n);
			tableColumnDefinitions.Add(my);
			tableColumnDefinitions.Add(mz);
			tableColumnDefinitions.Add(nRd);
			tableColumnDefinitions.Add(mry);
			tableColumnDefinitions.Add(mrz);
			tableColumnDefinitions.Add(utilization);
			tableColumnDefinitions.Add(result);
			List<object> rowsSource = new List<object>();
			foreach (var bar in PrepareSectionCapacityList(resULSDiagramCapacitySIA))
			{
				rowsSource.Add(bar);
			}

			// No combinations means no rows, and null is returned instead of an empty table, so
			// callers must handle a missing table.
			if (rowsSource.Count == 0)
				return null;

			return new SimpleTable(rowsSource, tableColumnDefinitions);
		}

		/// <summary>
		/// Takes the base result type and casts each combination to
		/// ResULSDiagramCapacityOneCombiSIA to reach Fu1, Fu2, Fd and ResColumnForcesSia. Example:
		/// check values 0.4 and 0.9 give four rows: "1" for 0.9 with its unnumbered Fu2 row, then
		/// "2" for 0.4 with its Fu2 row. Both 0.9 rows are bold.
		/// </summary>
		private List<ColumnSectionCapacityVM> PrepareSectionCapacityList(ResULSDiagramCapacity resultDiagramCapacity)
		{
			var dataList = new List<ColumnSectionCapacityVM>();

			// Puts the highest utilization first. OrderByDescending is stable, so among equal
			// check values the earliest in the input becomes first.
			var combiresult = resultDiagramCapacity.CombiResults.OrderByDescending(c => c.CheckValue);
			var first = combiresult.FirstOrDefault();
			// The loop count comes from the unsorted list, while items are taken by position from
			// the sorted sequence of the same elements.
			for (int i = 0; i < resultDiagramCapacity.CombiResults.Count; i++)
			{

				var resInter = combiresult.ElementAt(i) as ResULSDiagramCapacityOneCombiSIA;

				// fu1
				ColumnSectionCapacityVM item = new ColumnSectionCapacityVM();
				// Only the Fu1 row carries the 1-based rank, the result and the check value.
				item.Extreme = (i + 1).ToString();
				item.Result = resInter.Result;
				item.CheckValue = resInter.CheckValue;
				// Comparing by reference with first marks both rows of the top combination as
				// Bold.
				item.Class = resInter == first ? "Bold" : "Normal";
				// A missing Fu1 shows as zero capacity rather than an empty cell.
				item.NRd = (resInter.Fu1 == null) ? 0d : resInter.Fu1.N;
				item.MRy = (resInter.Fu1 == null) ? 0d : resInter.Fu1.My;
				item.MRz = (resInter.Fu1 == null) ? 0d : resInter.Fu1.Mz;

				// Without column forces the load cells of this row stay null, while the Fu2 row
				// below always reads Fd.
				if (resInter.ResColumnForcesSia == null)
				{
					item.N = null;
					item.My = null;
					item.Mz = null;
				}
				else
				{
					item.N = resInter.ResColumnForcesSia.LinearForce.N;
					item.My = resInter.ResColumnForcesSia.LinearForce.My;
					item.Mz = resInter.ResColumnForcesSia.LinearForce.Mz;
				}

				dataList.Add(item);

				// fu2
				ColumnSectionCapacityVM item2 = new ColumnSectionCapacityVM();
				item2.Extreme = "";
				item2.Result = null;
				item2.CheckValue = null;
				item2.Class = resInter == first ? "Bold" : "Normal";
				item2.NRd = (resInter.Fu2 == null) ? 0d : resInter.Fu2.N;
				item2.MRy = (resInter.Fu2 == null) ? 0d : resInter.Fu2.My;
				item2.MRz = (resInter.Fu2 == null) ? 0d : resInter.Fu2.Mz;
				item2.N = resInter.Fd.N;
				item2.My = resInter.Fd.My;
				item2.Mz = resInter.Fd.Mz;

				dataList.Add(item2);

			}
			return dataList;
		}
	}
}

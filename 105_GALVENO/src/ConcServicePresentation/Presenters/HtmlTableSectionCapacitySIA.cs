/*
 * Builds a report table of SIA section capacities in which each load combination fills two rows,
 * one for Fu1 capacities and one for Fu2. Table sets up nine columns bound by name to
 * ColumnSectionCapacityVM. It takes its rows from PrepareSectionCapacityList and returns null when
 * there are none. Combinations are ranked by descending check value, and both rows of the top one
 * are shown bold.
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
	public class HtmlTableSectionCapacitySIA : HtmlTable
	{
		/// <summary>
		/// Result set read by Table; assigned once in the constructor.
		/// </summary>
		ResULSDiagramCapacitySIA resultDiagramCapacity;

		public HtmlTableSectionCapacitySIA(ResourceDictionary resources, ResULSDiagramCapacitySIA resultDiagramCapacity) : base(resources)
		{
			this.resultDiagramCapacity = resultDiagramCapacity;
		}

		public override SimpleTable Table()
		{
			// Capacity headers stack the Ed1 label over the Ed2 label with a line break and no
			// slash, in the same order as the Fu1 and Fu2 rows built below.
			string nrdFu1Fu2 = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed1")?.ToString() + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("N", "Ed2")?.ToString();
			string mrydFu1Fu2 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y1")?.ToString() + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y2")?.ToString();
			string mrzdFu1Fu2 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z1")?.ToString() + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z2")?.ToString();

			TableColumnDefinition extremes = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Extreme), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExtremeName);
			// Load columns have a single label, since only the first row of each pair gets load
			// values here.
			TableColumnDefinition n = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.N), ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter());
			TableColumnDefinition my = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.My), ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y"), new BendMomentConverter());
			TableColumnDefinition mz = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Mz), ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z"), new BendMomentConverter());
			TableColumnDefinition nRd = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.NRd), nrdFu1Fu2, new ForceConverter());
			TableColumnDefinition mry = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.MRy), mrydFu1Fu2, new BendMomentConverter());
			TableColumnDefinition mrz = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.MRz), mrzdFu1Fu2, new BendMomentConverter());
			TableColumnDefinition utilization = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.CheckValue), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter());
			TableColumnDefinition result = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Result), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteCheck,
				new CheckResultConverter(), null, "");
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
			foreach (var bar in PrepareSectionCapacityList(resultDiagramCapacity))
			{
				rowsSource.Add(bar);
			}

			// An empty CombiResults produces no rows, and null is returned instead of an empty
			// table.
			if (rowsSource.Count == 0)
				return null;

			return new SimpleTable(rowsSource, tableColumnDefinitions);
		}

		/// <summary>
		/// Example: one combination with check value 0.7 and a null Fu2 gives two bold rows. The
		/// first is "1" with Fd loads and Fu1 capacities, the second an unnumbered row with zero
		/// capacities.
		/// </summary>
		private List<ColumnSectionCapacityVM> PrepareSectionCapacityList(ResULSDiagramCapacitySIA resultDiagramCapacity)
		{
			var dataList = new List<ColumnSectionCapacityVM>();

			// A stable descending sort: the highest check value comes first and ties keep their
			// input order.
			var combiresult = resultDiagramCapacity.CombiResults.OrderByDescending(c => c.CheckValue);
			var first = combiresult.FirstOrDefault();
			for (int i = 0; i < resultDiagramCapacity.CombiResults.Count; i++)
			{
				// Each combination is cast to the SIA one-combination type to reach Fu1, Fu2 and
				// Fd.
				var resInter = combiresult.ElementAt(i) as ResULSDiagramCapacityOneCombiSIA;

				// fu1
				ColumnSectionCapacityVM item = new ColumnSectionCapacityVM();
				item.Extreme = (i + 1).ToString();
				item.Result = resInter.Result;
				item.CheckValue = resInter.CheckValue;
				item.Class = resInter == first ? "Bold" : "Normal";
				// A missing Fu1 becomes zero capacity rather than an empty cell.
				item.NRd = (resInter.Fu1 != null) ? resInter.Fu1.N : 0;
				item.MRy = (resInter.Fu1 != null) ? resInter.Fu1.My : 0;
				item.MRz = (resInter.Fu1 != null) ? resInter.Fu1.Mz : 0;
				// Design forces Fd go only into the Fu1 row.
				item.N = resInter.Fd.N;
				item.My = resInter.Fd.My;
				item.Mz = resInter.Fd.Mz;

				dataList.Add(item);

				// fu2
				ColumnSectionCapacityVM item2 = new ColumnSectionCapacityVM();
				// The Fu2 row gets no rank, result or check value, and its load cells are not
				// assigned here, so it carries only the Fu2 capacities.
				item2.Extreme = "";
				item2.Result = null;
				item2.CheckValue = null;
				item2.Class = resInter == first ? "Bold" : "Normal";
				item2.NRd = (resInter.Fu2 != null) ? resInter.Fu2.N : 0;
				item2.MRy = (resInter.Fu2 != null) ? resInter.Fu2.My : 0;
				item2.MRz = (resInter.Fu2 != null) ? resInter.Fu2.Mz : 0;

				dataList.Add(item2);

			}
			return dataList;
		}
	}
}

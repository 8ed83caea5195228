/*
 * Builds Excel workbooks that list per-fibre cross-section results for two serviceability checks:
 * crack width and stress limitation. Each public entry point creates three sheets, for total,
 * initial and increment values. It writes one ten-column block per load combination, with a title
 * row, a header row and one row per fibre. It then registers styles and styled ranges and adds a
 * legend and a scatter chart of fibre positions before saving. Every helper is driven by the same
 * few numbers: posFromTop (the header row), the combination index i (block offset 10*i) and
 * allFibresCount (the number of data rows). The identity string "crackWidth" or "limStress"
 * selects eight or nine columns per block and one extra legend row.
 */
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.Results.Ec2.GeneralAnalysis;
using GALVENO.Concrete.Results.General;
using GALVENO.Results.ResultsGeoTypes.CrossSection;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using PrideZa.DocGen.Interop;
using PrideZa.Spreadsheets.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.IO;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public static class ExcelPointsExport
    {
        
		/// <summary>
		/// Exports crack width results for each entry in CombiResults to filePath. It returns
		/// NoCombination when the list is empty and Success otherwise. A combination whose extremes
		/// cannot be tabulated still gets a header naming the reason, but no data rows.
		/// </summary>
		public static WarningsAndErrors PresenResultsCrackWidth(ResSLSCrackWidthEC2 resSLSCrackWidthEC2, string filePath)
		{
			var workbook = new WorkbookModel();
            // Sheet order is fixed by these calls, and IsPrestressed and the fill methods rely on
            // worksheet1 and worksheet2 being the initial and increment sheets.
            var worksheet = AddSheet(workbook, Resources.CrackWidthTot);
            var worksheet1 = AddSheet(workbook, Resources.CrackWidthInit);
			var worksheet2 = AddSheet(workbook, Resources.CrackWidthIncrement);
			// posFromTop is the header row of every block: the combination title sits one row
			// above it (row 24) and fibre rows start just below it (row 26).
			var posFromTop = 25;
			// Starts at 1 so the legend and styled ranges still have a row count when no
			// combination has fibres. Each valid combination overwrites it, so the last valid one
			// decides where the legend goes and how far the styled ranges reach.
			var allFibresCount=1;
			// Holds the index of the last combination that had fibre data. It stays null when none
			// had, and then no chart is created.
			int? maxCoordinateTotPos = null;

            var combCount = resSLSCrackWidthEC2.CombiResults.Count;
            if (combCount == 0)
            {
                // Even with nothing to show, a workbook with the three sheets and a message is
                // saved, so the caller still gets a file.
                NoCombination(worksheet, worksheet1, worksheet2);
                Save(workbook, filePath);
                return WarningsAndErrors.NoCombination;
            }

			// Runs after the sheets exist and may hide the initial and increment sheets, depending
			// on the overall check.
			IsPrestressed(resSLSCrackWidthEC2.Check.ToString(), worksheet1, worksheet2);

			// The first combination's extreme name fills row 2, column 4 on each sheet;
			// StylingTableHeaderStyle later writes the "Extreme: " caption in column 1 of that
			// row.
			SetText(worksheet, 2, 4, resSLSCrackWidthEC2.CombiResults[0].ExtremeName ?? "");
			SetText(worksheet1, 2, 4, resSLSCrackWidthEC2.CombiResults[0].ExtremeName ?? "");
			SetText(worksheet2, 2, 4, resSLSCrackWidthEC2.CombiResults[0].ExtremeName ?? "");

			for (int i = 0; i < combCount; i++)
			{
				// Each entry is treated as IResSLSCrackWidthOneCombiEC2 and later passed on as
				// IResOneCombiExtended, which supplies the force values.
				var currentCombi = resSLSCrackWidthEC2.CombiResults[i] as IResSLSCrackWidthOneCombiEC2;

				var extremes = currentCombi.Extremes;

				// Two spaces separate the combination type label from the check label; a Stage
				// check maps to an empty label.
				var combiType = CombiTypeString(currentCombi.CombiType.ToString()) + "  " + CheckString(currentCombi.Check.ToString());
				
				// CheckNullData writes the reason header itself and returns true, so this block
				// runs only when a first polygon component with a non-null fibre list exists.
				if (!CheckNullData(extremes, worksheet, worksheet1, worksheet2, posFromTop, i, combiType, "crackWidth"))
				{
					// Only the fibres of the first polygon component are listed; any further
					// polygon components are not exported.
					var allFibers = extremes.ComponentResults.OfType<IResultPolygonComponent>().ElementAt(0).Eps;
					allFibresCount = allFibers.Count;

					maxCoordinateTotPos = i;

					CreateHeader(worksheet, posFromTop, i, combiType, "crackWidth");
					CreateHeader(worksheet1, posFromTop, i, combiType, "crackWidth");
					CreateHeader(worksheet2, posFromTop, i, combiType, "crackWidth");

					// Fibre j becomes row posFromTop+1+j in block i on all three sheets; for
					// example, i=1 and j=0 write row 26, columns 11 to 18.
					for (int j = 0; j < allFibers.Count; j++)
					{
						FillDataTableSheet1(worksheet, i, j, allFibers, posFromTop, currentCombi, "crackWidth");
						FillDataTableSheet2(worksheet1, i, j, allFibers, posFromTop, currentCombi, "crackWidth");
						FillDataTableSheet3(worksheet2, i, j, allFibers, posFromTop, currentCombi, "crackWidth");
					}
				}
			}

			// Registers the named styles that the StyledRange entries refer to by key.
			AddStyles(workbook);

			// Styling covers all combCount blocks, including those that only carry a reason
			// header, and uses allFibresCount from the last valid combination.
			StylingTableCombiType(worksheet, combCount, posFromTop, "crackWidth");
			StylingTableCombiType(worksheet1, combCount, posFromTop, "crackWidth");
			StylingTableCombiType(worksheet2, combCount, posFromTop, "crackWidth");
			StylingTableHeaderStyle(worksheet, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableHeaderStyle(worksheet1, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableHeaderStyle(worksheet2, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableCobiData(worksheet, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableCobiData(worksheet1, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableCobiData(worksheet2, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableLegend(worksheet, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableLegend(worksheet1, combCount, posFromTop, allFibresCount, "crackWidth");
			StylingTableLegend(worksheet2, combCount, posFromTop, allFibresCount, "crackWidth");

			// Bolds the title area, rows 2 to 24, across every block; with 3 combinations that is
			// columns 1 to 30.
			ApplyStyle(worksheet, 2, 1, posFromTop - 1, combCount * 10, "styleHeaderOfTable");
			ApplyStyle(worksheet1, 2, 1, posFromTop - 1, combCount * 10, "styleHeaderOfTable");
			ApplyStyle(worksheet2, 2, 1, posFromTop - 1, combCount * 10, "styleHeaderOfTable");

			if (maxCoordinateTotPos.HasValue)
			{
				// The chart is built from the same combination whose columns it plots, so the axis
				// limit matches the plotted coordinates.
				var resultOneCombi = resSLSCrackWidthEC2.CombiResults[maxCoordinateTotPos.Value] as IResSLSCrackWidthOneCombiEC2;

				var Extremes1 = resultOneCombi.Extremes;
				// ScalingChart is evaluated for each sheet from the same extremes, so all three
				// charts share one axis limit.
				CreateChart(worksheet, allFibresCount, posFromTop, ScalingChart(Extremes1), maxCoordinateTotPos.Value);
				CreateChart(worksheet1, allFibresCount, posFromTop, ScalingChart(Extremes1), maxCoordinateTotPos.Value);
				CreateChart(worksheet2, allFibresCount, posFromTop, ScalingChart(Extremes1), maxCoordinateTotPos.Value);

			}

			CreateLegend(worksheet, allFibresCount, posFromTop, "crackWidth");
			CreateLegend(worksheet1, allFibresCount, posFromTop, "crackWidth");
			CreateLegend(worksheet2, allFibresCount, posFromTop, "crackWidth");

			Save(workbook, filePath);

			return WarningsAndErrors.Success;
		}

		/// <summary>
		/// Performs the same export as the crack width method, but for stress limitation results.
		/// The combination title also carries the label from TypeCheckString, and each block gets a
		/// ninth column with the limiting stress.
		/// </summary>
		public static WarningsAndErrors PresenResultsLimStress(ResSLSStressLimitationEC2 resSLSCrackWidthEC2, string filePath)
		{
			var workbook = new WorkbookModel();
            var worksheet = AddSheet(workbook, Resources.LimStressTot);
            var worksheet1 = AddSheet(workbook, Resources.LimStressInit);
			var worksheet2 = AddSheet(workbook, Resources.LimStressIncrement);
			var posFromTop = 25;
			var allFibresCount=1;
			int? maxCoordinateTotPos = null;
			int combCount = 0;

			// The early return happens only for a non-null, empty list.
			if (resSLSCrackWidthEC2.CombiResults!=null && resSLSCrackWidthEC2.CombiResults.Count == 0)
			{
                NoCombination(worksheet, worksheet1, worksheet2);
                Save(workbook, filePath);
                return WarningsAndErrors.NoCombination;
            }

			IsPrestressed(resSLSCrackWidthEC2.Check.ToString(), worksheet1, worksheet2);

			SetText(worksheet, 2, 4, resSLSCrackWidthEC2.CombiResults[0].ExtremeName ?? "");
			SetText(worksheet1, 2, 4, resSLSCrackWidthEC2.CombiResults[0].ExtremeName ?? "");
			SetText(worksheet2, 2, 4, resSLSCrackWidthEC2.CombiResults[0].ExtremeName ?? "");

			// combCount drives the loop and the width of every styled range below.
			combCount = resSLSCrackWidthEC2.CombiResults.Count;
			for (int i = 0; i < combCount; i++)
			{
				ResSLSStressLimitationOneCombiEC2 currentCombi = resSLSCrackWidthEC2.CombiResults[i] as ResSLSStressLimitationOneCombiEC2;

				var extremes = currentCombi.Extremes;

				// The title joins three labels with two spaces between each; a Stage check leaves
				// the last part empty.
				var combiType = TypeCheckString(currentCombi.TypeCheck.ToString()) + "  " + CombiTypeString(currentCombi.CombiType.ToString()) + "  " + CheckString(currentCombi.Check.ToString());


				if (!CheckNullData(extremes, worksheet, worksheet1, worksheet2, posFromTop, i, combiType, "limStress"))
				{
					// As in the crack width export, only the first polygon component's fibres are
					// written, and its count becomes the row count for legend and styling.
					var allFibers = extremes.ComponentResults.OfType<IResultPolygonComponent>().ElementAt(0).Eps;
					allFibresCount = allFibers.Count;

					maxCoordinateTotPos = i;

					CreateHeader(worksheet, posFromTop, i, combiType, "limStress");
					CreateHeader(worksheet1, posFromTop, i, combiType, "limStress");
					CreateHeader(worksheet2, posFromTop, i, combiType, "limStress");

					for (int j = 0; j < allFibers.Count; j++)
					{
						FillDataTableSheet1(worksheet, i, j, allFibers, posFromTop, currentCombi, "limStress");
						FillDataTableSheet2(worksheet1, i, j, allFibers, posFromTop, currentCombi, "limStress");
						FillDataTableSheet3(worksheet2, i, j, allFibers, posFromTop, currentCombi, "limStress");
					}
				}
			}

			AddStyles(workbook);

			StylingTableCombiType(worksheet, combCount, posFromTop, "limStress");
			StylingTableCombiType(worksheet1, combCount, posFromTop, "limStress");
			StylingTableCombiType(worksheet2, combCount, posFromTop, "limStress");
			StylingTableHeaderStyle(worksheet, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableHeaderStyle(worksheet1, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableHeaderStyle(worksheet2, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableCobiData(worksheet, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableCobiData(worksheet1, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableCobiData(worksheet2, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableLegend(worksheet, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableLegend(worksheet1, combCount, posFromTop, allFibresCount, "limStress");
			StylingTableLegend(worksheet2, combCount, posFromTop, allFibresCount, "limStress");

			ApplyStyle(worksheet, 2, 1, posFromTop - 1, combCount * 10, "styleHeaderOfTable");
			ApplyStyle(worksheet1, 2, 1, posFromTop - 1, combCount * 10, "styleHeaderOfTable");
			ApplyStyle(worksheet2, 2, 1, posFromTop - 1, combCount * 10, "styleHeaderOfTable");

			// Legend placement depends only on allFibresCount, so the legend sits below the rows
			// of the last valid combination.
			CreateLegend(worksheet, allFibresCount, posFromTop, "limStress");
			CreateLegend(worksheet1, allFibresCount, posFromTop, "limStress");
			CreateLegend(worksheet2, allFibresCount, posFromTop, "limStress");

			if (maxCoordinateTotPos.HasValue)
			{
				var resultOneCombi = resSLSCrackWidthEC2.CombiResults[maxCoordinateTotPos.Value] as ResSLSStressLimitationOneCombiEC2;

				var Extremes1 = resultOneCombi.Extremes;
				CreateChart(worksheet, allFibresCount, posFromTop, ScalingChart(Extremes1), maxCoordinateTotPos.Value);
				CreateChart(worksheet1, allFibresCount, posFromTop, ScalingChart(Extremes1), maxCoordinateTotPos.Value);
				CreateChart(worksheet2, allFibresCount, posFromTop, ScalingChart(Extremes1), maxCoordinateTotPos.Value);

			}

			Save(workbook, filePath);

            return WarningsAndErrors.Success;
		}

		/// <summary>
		/// Creates a named sheet and appends it to the workbook, so sheet order in the file follows
		/// the order of the calls.
		/// </summary>
		static SheetModel AddSheet(WorkbookModel model, string name)
		{
			var sheet = new SheetModel(name);
			model.Sheets.Add(sheet);
			return sheet;
		}

		static void SetText(SheetModel sheet, int row, int column, string text)
		{
			sheet.Cells[new CellRef(row, column)] = CellModel.FromText(text);
		}

		static void SetNumber(SheetModel sheet, int row, int column, double value)
		{
			sheet.Cells[new CellRef(row, column)] = CellModel.FromNumber(value);
		}

		/// <summary>
		/// Builds one cell from several formatted runs, so a symbol, its subscript and its
		/// bracketed unit can share a single cell.
		/// </summary>
		static void SetRich(SheetModel sheet, int row, int column, params RichTextRun[] runs)
		{
			var cell = new CellModel();
			cell.RichRuns.AddRange(runs);
			sheet.Cells[new CellRef(row, column)] = cell;
		}

		/// <summary>
		/// Sub makes bold subscript text for indices such as the i in y with subscript i. Bold adds
		/// a plain bold run where a symbol has no subscript.
		/// </summary>
		static RichTextRun Plain(string text) => new RichTextRun(text);
		static RichTextRun Sub(string text) => new RichTextRun(text) { Bold = true, Subscript = true };
		static RichTextRun Bold(string text) => new RichTextRun(text) { Bold = true };

		/// <summary>
		/// Records only the range and a style key. The key must match a name registered in
		/// AddStyles for the style to be found.
		/// </summary>
		static void ApplyStyle(SheetModel sheet, int firstRow, int firstColumn, int lastRow, int lastColumn, string styleName)
		{
			sheet.StyledRanges.Add(new StyledRange(new CellRange(firstRow, firstColumn, lastRow, lastColumn), styleName));
		}

		/// <summary>
		/// Registers five named styles: a bold 13-point sheet title, bordered centred header cells,
		/// medium-bordered right-aligned data cells, the legend fill and a bold 11-point title
		/// area. Headers, data and legend all share the same fill colour.
		/// </summary>
		static void AddStyles(WorkbookModel model)
		{
			model.Styles["headerStyleCombiType"] = new CellStyle
			{
				Bold = true,
				FontSize = 13
			};
			model.Styles["HeaderStyle"] = new CellStyle
			{
				FillColor = ArgbColor.FromRgb(248, 203, 173),
				Bold = true,
				HorizontalAlignment = HorizontalAlignment.Center,
				BorderLeft = BorderLineStyle.Thin,
				BorderRight = BorderLineStyle.Thin,
				BorderTop = BorderLineStyle.Thin,
				BorderBottom = BorderLineStyle.Thin
			};
			model.Styles["headerStyleCobiData"] = new CellStyle
			{
				FillColor = ArgbColor.FromRgb(248, 203, 173),
				HorizontalAlignment = HorizontalAlignment.Right,
				BorderLeft = BorderLineStyle.Medium,
				BorderRight = BorderLineStyle.Medium,
				BorderTop = BorderLineStyle.Medium,
				BorderBottom = BorderLineStyle.Medium
			};
			model.Styles["styleLegend"] = new CellStyle
			{
				FillColor = ArgbColor.FromRgb(248, 203, 173),
			};
			model.Styles["styleHeaderOfTable"] = new CellStyle
			{
				Bold = true,
				FontSize = 11
			};
		}

		/// <summary>
		/// Builds a scatter chart of one combination block's fibre positions. X values come from
		/// column 2+10*posFromLeft (the y coordinate) and Y values from column 3+10*posFromLeft
		/// (the z coordinate), over rows posFromTop+1 to posFromTop+allFibresCount.
		/// </summary>
		private static void CreateChart(SheetModel worksheet, int allFibresCount, int posFromTop, double maxCoordinateTot, int posFromLeft)
		{
			// AxisMax adds a ten percent margin, so a largest coordinate of 0.5 gives an axis
			// limit of 0.55.
			var chart = new ChartDefinition
			{
				TopRow = 3,
				WidthPx = 350,
				HeightPx = 350,
				PlotAreaFraction = 0.9,
				ShowLegend = false,
				ShowGridlines = false,
				ShowAxes = false,
				AxisMax = maxCoordinateTot + maxCoordinateTot / 10
			};
			// The first series spans all fibre rows and plots every point under the
			// ChartCrossSection name.
			chart.Series.Add(new ChartSeries(
				Resources.ChartCrossSection,
				new CellRange(posFromTop + 1, 2 + posFromLeft * 10, allFibresCount + posFromTop, 2 + posFromLeft * 10),
				new CellRange(posFromTop + 1, 3 + posFromLeft * 10, allFibresCount + posFromTop, 3 + posFromLeft * 10)));
			// Each further series holds a single fibre row and shows its name as a label. The name
			// is i+1 followed by a space, so allFibresCount-1 points are numbered 1, 2 and so on.
			for (int i = 0; i < allFibresCount - 1; i++)
			{
				var showGroup = i + 1;
				var valueGroup = showGroup.ToString() + " ";
				chart.Series.Add(new ChartSeries(
					valueGroup,
					new CellRange(posFromTop + 1 + i, 2 + posFromLeft * 10, posFromTop + 1 + i, 2 + posFromLeft * 10),
					new CellRange(posFromTop + 1 + i, 3 + posFromLeft * 10, posFromTop + 1 + i, 3 + posFromLeft * 10))
				{
					ShowSeriesNameLabel = true,
					DataLabelSize = 13
				});
			}
			// Assigning the chart replaces any earlier one, so each sheet carries a single chart.
			worksheet.Chart = chart;
		}

		/// <summary>
		/// Writes the symbol legend starting three rows after the last fibre row, with symbols in
		/// column 1 and descriptions in column 2. With 12 fibres and posFromTop 25, ε is in row 40
		/// and Mz in row 46; for stress limitation, σ lim follows in row 47.
		/// </summary>
		private static void CreateLegend(SheetModel worksheet, int allFibresCount, int posFromTop, string identity)
		{
			SetRich(worksheet, allFibresCount + posFromTop + 3, 1, Plain("ε"), Bold(" "));
			SetRich(worksheet, allFibresCount + posFromTop + 4, 1, Plain("σ"), Bold(" "));
			SetRich(worksheet, allFibresCount + posFromTop + 5, 1, Plain("y"), Sub("i"));
			SetRich(worksheet, allFibresCount + posFromTop + 6, 1, Plain("z"), Sub("i"));
			SetRich(worksheet, allFibresCount + posFromTop + 7, 1, Plain("N"), Bold(" "));
			SetRich(worksheet, allFibresCount + posFromTop + 8, 1, Plain("M"), Sub("y"));
			SetRich(worksheet, allFibresCount + posFromTop + 9, 1, Plain("M"), Sub("z"));

			if (identity == "limStress")
			{
				// This extra row appears only for stress limitation. It matches the extra legend
				// row covered by StylingTableHeaderStyle and StylingTableLegend.
				SetRich(worksheet, allFibresCount + posFromTop + 10, 1, Plain("σ"), Sub("lim"));
			}

			SetText(worksheet, allFibresCount + posFromTop + 3, 2, Resources.LegendStrain);
			SetText(worksheet, allFibresCount + posFromTop + 4, 2, Resources.LegendStress);
			SetText(worksheet, allFibresCount + posFromTop + 5, 2, Resources.LegendYCoordinate);
			SetText(worksheet, allFibresCount + posFromTop + 6, 2, Resources.LegendZCoordinate);
			SetText(worksheet, allFibresCount + posFromTop + 7, 2, Resources.LegendN);
			SetText(worksheet, allFibresCount + posFromTop + 8, 2, Resources.LegendMy);
			SetText(worksheet, allFibresCount + posFromTop + 9, 2, Resources.LegendMz);

			if (identity == "limStress")
			{
				SetText(worksheet, allFibresCount + posFromTop + 10, 2, Resources.LegendLimStress);
			}
		}

		/// <summary>
		/// Writes the combination title in row posFromTop-1 and the column headers in row
		/// posFromTop for block i, which starts at column 10*i+1. For example, block 2 spans
		/// columns 21 to 28, or to 29 with σ lim. CheckNullData also calls this to show why a block
		/// is empty.
		/// </summary>
		public static void CreateHeader(SheetModel worksheet, int posFromTop, int i, String combiType, String identity)
		{
			SetText(worksheet, posFromTop - 1, 10 * i + 1, combiType);

			// Each converter is called with 1 and "signOnly", and its output is shown in brackets
			// under the symbol. The "\n" line breaks depend on the wrap range added in
			// StylingTableHeaderStyle.
			double noneValueDouble = 1;

			SetText(worksheet, posFromTop, 10 * i + 1, Resources.Fibre);

			SetRich(worksheet, posFromTop, 10 * i + 2, Plain("y"), Sub("i"), Plain(" \n [" + (string)new PLConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));
			SetRich(worksheet, posFromTop, 10 * i + 3, Plain("z"), Sub("i"), Plain(" \n [" + (string)new PLConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));
			SetRich(worksheet, posFromTop, 10 * i + 4, Plain("N"), Bold(" \n"), Plain(" [" + (string)new ForceConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));
			SetRich(worksheet, posFromTop, 10 * i + 5, Plain("M"), Sub("y"), Plain(" \n [" + (string)new BendMomentConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));
			SetRich(worksheet, posFromTop, 10 * i + 6, Plain("M"), Sub("z"), Plain(" \n [" + (string)new BendMomentConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));
			SetRich(worksheet, posFromTop, 10 * i + 7, Plain("ε"), Bold(" \n"), Plain(" [" + (string)new StrainConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));
			SetRich(worksheet, posFromTop, 10 * i + 8, Plain("σ"), Bold(" \n"), Plain(" [" + (string)new StressConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));

			if (identity == "limStress")
			{
				SetRich(worksheet, posFromTop, 10 * i + 9, Plain("σ"), Sub("lim"), Plain(" \n [" + (string)new StressConverter().Convert(noneValueDouble, typeof(double), "signOnly", null) + "]"));
			}
		}

		/// <summary>
		/// Sets the heights of title rows 1 and 2, the combination title row and the taller header
		/// row that holds two-line labels; combCount and identity do not change the result.
		/// </summary>
		private static void StylingTableCombiType(SheetModel worksheet, int combCount, int posFromTop, String identity)
		{
            ApplyStyle(worksheet, 1, 1, 1, 1, "headerStyleCombiType");
			worksheet.RowHeights[1] = 25;
			worksheet.RowHeights[2] = 20;
			worksheet.RowHeights[posFromTop - 1] = 20;
			worksheet.RowHeights[posFromTop] = 30;
		}

		/// <summary>
		/// Writes the "Extreme: " caption and the sheet title. It also applies the header style to
		/// each block's header cells (8 columns for crack width, 9 for stress limitation) and to
		/// the legend symbol column.
		/// </summary>
		private static void StylingTableHeaderStyle(SheetModel worksheet, int combCount, int posFromTop, int allFibresCount, String identity)
		{
			SetText(worksheet, 2, 1, Resources.Extreme + ": ");
			if (identity == "crackWidth")
			{
				SetText(worksheet, 1, 1, Resources.HeaderCrackWidth);

				for (int j = 0; j < combCount; j++)
				{
					ApplyStyle(worksheet, posFromTop, j * 10 + 1, posFromTop, j * 10 + 8, "HeaderStyle");
				}
				ApplyStyle(worksheet, allFibresCount + posFromTop + 3, 1, allFibresCount + posFromTop + 9, 1, "HeaderStyle");
			}
			else if (identity == "limStress")
			{
				for (int j = 0; j < combCount; j++)
				{
					SetText(worksheet, 1, 1, Resources.HeaderLimStress);
					ApplyStyle(worksheet, posFromTop, j * 10 + 1, posFromTop, j * 10 + 9, "HeaderStyle");
				}
				ApplyStyle(worksheet, allFibresCount + posFromTop + 3, 1, allFibresCount + posFromTop + 10, 1, "HeaderStyle");
			}
			// Wrapping the header row lets the "\n" in CreateHeader display as a second line.
			worksheet.WrapTextRanges.Add(new CellRange(posFromTop, 1, posFromTop, combCount * 10));
		}

		/// <summary>
		/// Styles the data rows of every block, from posFromTop+1 to posFromTop+allFibresCount,
		/// over 8 or 9 columns.
		/// </summary>
		private static void StylingTableCobiData(SheetModel worksheet, int combCount, int posFromTop, int allFibresCount, String identity)
		{
			if (identity == "crackWidth")
			{
				for (int j = 0; j < combCount; j++)
				{
					ApplyStyle(worksheet, posFromTop + 1, j * 10 + 1, allFibresCount + posFromTop, j * 10 + 8, "headerStyleCobiData");
				}
			}
			else if (identity == "limStress")
			{
				for (int j = 0; j < combCount; j++)
				{
					ApplyStyle(worksheet, posFromTop + 1, j * 10 + 1, allFibresCount + posFromTop, j * 10 + 9, "headerStyleCobiData");
				}
			}
		}

		/// <summary>
		/// Fills the legend description area, columns 2 to 17 in the legend rows; stress limitation
		/// covers one more row.
		/// </summary>
		private static void StylingTableLegend(SheetModel worksheet, int combCount, int posFromTop, int allFibresCount, String identity)
		{
			if (identity == "crackWidth")
			{
				ApplyStyle(worksheet, allFibresCount + posFromTop + 3, 2, allFibresCount + posFromTop + 9, 17, "styleLegend");
			}
			else if (identity == "limStress")
			{
				ApplyStyle(worksheet, allFibresCount + posFromTop + 3, 2, allFibresCount + posFromTop + 10, 17, "styleLegend");
			}
		}

		private static void FillDataTableSheet1(SheetModel worksheet, int i, int j, IList<IResultCheckPoint> allFibers, int posFromTop, IResOneCombiExtended resultOneCombi, String identity)
		{
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 1, allFibers[j].PointIndex);
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 2, Convert.ToDouble(new PLConverter().Convert(allFibers[j].Point2D.X, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 3, Convert.ToDouble(new PLConverter().Convert(allFibers[j].Point2D.Y, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 4, Convert.ToDouble(new ForceConverter().Convert(resultOneCombi.Fd.N, typeof(double), "N", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 5, Convert.ToDouble(new BendMomentConverter().Convert(resultOneCombi.Fd.My, typeof(double), "My", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 6, Convert.ToDouble(new BendMomentConverter().Convert(resultOneCombi.Fd.Mz, typeof(double), "Mz", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 7, Convert.ToDouble(new StrainConverter().Convert(allFibers[j].Strain, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 8, Convert.ToDouble(new StressConverter().Convert(allFibers[j].Stress, typeof(double), "defaultNoFormat", null)));

			if (identity == "limStress")
			{
				// Column 9 holds LimStress only for stress limitation, which matches the ninth
				// header written by CreateHeader.
				SetNumber(worksheet, j + posFromTop + 1, 10 * i + 9, Convert.ToDouble(new StressConverter().Convert(allFibers[j].LimStress, typeof(double), "defaultNoFormat", null)));
			}
		}

		/// <summary>
		/// Uses the same columns as FillDataTableSheet1, but fills strain and stress from IniStrain
		/// and IniStress.
		/// </summary>
		private static void FillDataTableSheet2(SheetModel worksheet, int i, int j, IList<IResultCheckPoint> allFibers, int posFromTop, IResOneCombiExtended resultOneCombi, String identity)
		{
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 1, allFibers[j].PointIndex);
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 2, Convert.ToDouble(new PLConverter().Convert(allFibers[j].Point2D.X, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 3, Convert.ToDouble(new PLConverter().Convert(allFibers[j].Point2D.Y, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 4, Convert.ToDouble(new ForceConverter().Convert(resultOneCombi.Fd.N, typeof(double), "N", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 5, Convert.ToDouble(new BendMomentConverter().Convert(resultOneCombi.Fd.My, typeof(double), "My", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 6, Convert.ToDouble(new BendMomentConverter().Convert(resultOneCombi.Fd.Mz, typeof(double), "Mz", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 7, Convert.ToDouble(new StrainConverter().Convert(allFibers[j].IniStrain, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 8, Convert.ToDouble(new StressConverter().Convert(allFibers[j].IniStress, typeof(double), "defaultNoFormat", null)));

			if (identity == "limStress")
			{
				SetNumber(worksheet, j + posFromTop + 1, 10 * i + 9, Convert.ToDouble(new StressConverter().Convert(allFibers[j].LimStress, typeof(double), "defaultNoFormat", null)));
			}
		}

		/// <summary>
		/// Uses the same columns as FillDataTableSheet1, but fills strain and stress from
		/// IncrementStrain and IncrementStress. The limiting stress column holds the same LimStress
		/// on all three sheets.
		/// </summary>
		private static void FillDataTableSheet3(SheetModel worksheet, int i, int j, IList<IResultCheckPoint> allFibers, int posFromTop, IResOneCombiExtended resultOneCombi, String identity)
		{
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 1, allFibers[j].PointIndex);
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 2, Convert.ToDouble(new PLConverter().Convert(allFibers[j].Point2D.X, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 3, Convert.ToDouble(new PLConverter().Convert(allFibers[j].Point2D.Y, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 4, Convert.ToDouble(new ForceConverter().Convert(resultOneCombi.Fd.N, typeof(double), "N", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 5, Convert.ToDouble(new BendMomentConverter().Convert(resultOneCombi.Fd.My, typeof(double), "My", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 6, Convert.ToDouble(new BendMomentConverter().Convert(resultOneCombi.Fd.Mz, typeof(double), "Mz", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 7, Convert.ToDouble(new StrainConverter().Convert(allFibers[j].IncrementStrain, typeof(double), "defaultNoFormat", null)));
			SetNumber(worksheet, j + posFromTop + 1, 10 * i + 8, Convert.ToDouble(new StressConverter().Convert(allFibers[j].IncrementStress, typeof(double), "defaultNoFormat", null)));

			if (identity == "limStress")
			{
				SetNumber(worksheet, j + posFromTop + 1, 10 * i + 9, Convert.ToDouble(new StressConverter().Convert(allFibers[j].LimStress, typeof(double), "defaultNoFormat", null)));
			}
		}

		/// <summary>
		/// Returns the largest absolute converted coordinate over both axes of the first polygon
		/// component's fibres, giving one limit for the chart. For example, X from -0.2 to 0.2 and
		/// Y from -0.5 to 0.1 give a positive maximum of 0.2, a negative minimum of -0.5 and a
		/// result of 0.5.
		/// </summary>
		private static double ScalingChart(IExtremeResultsOnCSS Extremes1)
		{
			var list = Extremes1.ComponentResults.OfType<IResultPolygonComponent>().ElementAt(0).Eps;
			var maxPointCoordinateX = list.Max(x => Convert.ToDouble(new PLConverter().Convert(x.Point2D.X, typeof(double), "defaultNoFormat", null)));
			var maxPointCoordinateY = list.Max(x => Convert.ToDouble(new PLConverter().Convert(x.Point2D.Y, typeof(double), "defaultNoFormat", null)));
			var minPointCoordinateX = list.Min(x => Convert.ToDouble(new PLConverter().Convert(x.Point2D.X, typeof(double), "defaultNoFormat", null)));
			var minPointCoordinateY = list.Min(x => Convert.ToDouble(new PLConverter().Convert(x.Point2D.Y, typeof(double), "defaultNoFormat", null)));
			var maxCoordinatePos = Math.Max(maxPointCoordinateX, maxPointCoordinateY);
			var maxCoordinateNeg = Math.Min(minPointCoordinateX, minPointCoordinateY);
			var maxCoordinateTot = Math.Max(maxCoordinatePos, Math.Abs(maxCoordinateNeg));
			return maxCoordinateTot;
		}

		/// <summary>
		/// Returns true when a combination cannot be tabulated, after writing a header that names
		/// the reason on all three sheets. The reasons are no extremes, no polygon component or a
		/// null fibre list. The checks run in this order because each later one uses what the
		/// earlier one tested.
		/// </summary>
		private static bool CheckNullData(IExtremeResultsOnCSS extremes, SheetModel worksheet1, SheetModel worksheet2, SheetModel worksheet3, int posFromTop, int i, String v1, String v2)
		{
			if (extremes == null)
			{
				CreateHeader(worksheet1, posFromTop, i, v1 + " - " + Resources.NotCalculatedExtremes, v2);
				CreateHeader(worksheet2, posFromTop, i, v1 + " - " + Resources.NotCalculatedExtremes, v2);
				CreateHeader(worksheet3, posFromTop, i, v1 + " - " + Resources.NotCalculatedExtremes, v2);
				return true;
			}

			// OfType keeps only the polygon components of ComponentResults; ElementAt(0) below
			// takes the first of them.
			var concreteComponentsEx = extremes.ComponentResults.OfType<IResultPolygonComponent>();
			if (!concreteComponentsEx.Any())
			{
				CreateHeader(worksheet1, posFromTop, i, v1 + " - " + Resources.NotCalculatedconcreteComponents, v2);
				CreateHeader(worksheet2, posFromTop, i, v1 + " - " + Resources.NotCalculatedconcreteComponents, v2);
				CreateHeader(worksheet3, posFromTop, i, v1 + " - " + Resources.NotCalculatedconcreteComponents, v2);
				return true;
			}

			if (concreteComponentsEx.ElementAt(0).Eps == null)
			{
				CreateHeader(worksheet1, posFromTop, i, v1 + " - " + Resources.NoFibres, v2);
				CreateHeader(worksheet2, posFromTop, i, v1 + " - " + Resources.NoFibres, v2);
				CreateHeader(worksheet3, posFromTop, i, v1 + " - " + Resources.NoFibres, v2);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Writes nothing when filePath is null. An IOException from the exporter is caught here
		/// and not passed to the caller.
		/// </summary>
		private static void Save(WorkbookModel model, string filePath)
		{
			try
			{
				if (filePath!=null)
				{
					new NativeExcelWorkbookExporter().Save(model, filePath);
				}
			}
			catch (IOException)
			{
			}
		}

        /// <summary>
        /// Puts the message in row 1, column 1 of each of the three sheets.
        /// </summary>
        private static void NoCombination(SheetModel worksheet1, SheetModel worksheet2, SheetModel worksheet3)
        {
            SetText(worksheet1, 1, 1, "There are no combinations");
            SetText(worksheet2, 1, 1, "There are no combinations");
            SetText(worksheet3, 1, 1, "There are no combinations");
        }

        /// <summary>
        /// Maps a stress limitation check name to a short label. The tendon and reinforcement-bar
        /// variants of 7.2 (5) share one label, and an unknown name is returned unchanged.
        /// </summary>
        private static string TypeCheckString(string typeCheck)
        {
            switch (typeCheck)
            {
                case "Check_7_2_2_Concrete_fck":
                    return "7.2 (2)";
                case "Check_7_2_3_Concrete_fck":
                    return "7.2 (3)";
                case "Check_7_2_5_Tendons_fpk":
                    return "7.2 (5)";
                case "Check_7_2_5_ReinforcementBars_fyk":
                    return "7.2 (5)";
                case "Check_5_10_3_2_Tendons":
                    return "5.10.3 (2)";
                case "Check_5_10_2_1_1_Tendons":
                    return "5.10.2.1 (1)";
                default:
                    return typeCheck;
            }
        }

        /// <summary>
        /// Maps a combination type name to its resource label; unknown names pass through
        /// unchanged.
        /// </summary>
        private static string CombiTypeString(string combiType)
        {
            switch (combiType)
            {
                case "Characteristic":
                    return Resources.Convertor_Char;
                case "Frequent":
                    return Resources.Convertor_Freq;
                case "QuasiPermanent":
                    return Resources.Convertor_Quasi;
                case "QuasiPermanentSup":
                    return Resources.Convertor_Quasi_sup;
                case "QuasiPermanentInf":
                    return Resources.Convertor_Quasi_inf;
                case "CharacteristicSup":
                    return Resources.Convertor_Char_sup;
                case "CharacteristicInf":
                    return Resources.Convertor_Char_inf;
                case "FrequentSup":
                    return Resources.Convertor_Freq_sup;
                case "FrequentInf":
                    return Resources.Convertor_Freq_inf;
                default:
                    return combiType;
            }
        }

        /// <summary>
        /// The short and long variants of both checks map to shared labels. Stage variants return
        /// an empty string, so a title ending in this label then ends in the two-space separator.
        /// </summary>
        private static string CheckString(string check)
        {
            switch (check)
            {
                case "StressLimitationShort":
                    return Resources.Shortterm;
                case "StressLimitationLong":
                    return Resources.Longterm;
                case "CrackWidthShort":
                    return Resources.Shortterm;
                case "CrackWidthLong":
                    return Resources.Longterm;
                case "StressLimitationStage":
                    return "";
                case "CrackWidthStage":
                    return "";
                default:
                    return check;
            }
        }

		/// <summary>
		/// Hides the initial and increment sheets unless the check is one of the four Stage
		/// variants listed; in every other case only the total sheet stays visible.
		/// </summary>
		private static void IsPrestressed(string check, SheetModel worksheet2, SheetModel worksheet3)
		{
			if (check != "StressLimitationStage" && check != "CrackWidthStage" && check != "StiffnessStage" && check != "LinearStressStage")
			{
                worksheet2.Visibility = SheetVisibility.Hidden;
                worksheet3.Visibility = SheetVisibility.Hidden;
            }
		}
    }
}

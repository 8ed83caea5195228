/*
 * Appends to a shared StringBuilder the HTML for one bolt or anchor result section: a results
 * table, a design-data table, an optional legend and optional detail chapters. The method first
 * reduces the incoming rows to distinct bolt designs. It then builds a header whose columns depend
 * on shear availability, the GetIsDataBp flag and the detailing setting. Table rows come from the
 * model's grouping: rows grouped by plate are written per plate, with a rendered PNG of that plate
 * spanning the group, and the remaining rows follow without a picture. Items for the full legend
 * go into the caller's list instead of being written here, and detail chapters read the model's
 * own result lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using GALVENO.UI.Common.Converters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Connections.Model;
using SyneLin.WsBase.Converters;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.Report.HtmlReport.Canada
{
	internal partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
	{
		/// <summary>
		/// Writes nothing when boltResults is empty. Otherwise the table body comes from
		/// model.GetGroupedBoltResults for boltOutputType, and boltResults feeds only the
		/// design-data table. explanationTable belongs to the caller and is only ever appended to.
		/// </summary>
		private static void AddResTableBolts(IList<BoltCheckResData> boltResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, ConnOutputType boltOutputType)
		{
			// isDataBp switches columns: when true, the tension–shear interaction column is
			// dropped and the rows after the plate groups may gain concrete-related cells.
			bool isDataBp = ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel);
			// When false, the shear force and shear utilization columns are left out of the header
			// and every row, keeping header and plate-row cell counts equal.
			bool boltShearAvailable = model.Editor.IsBoltShearAvailable();
			model.Editor.GetDetailing();
			IList<BoltCheckResData> boltRows = boltResults;
			// Early exit: with no rows not even the header is written, so no empty table appears
			// in the report.
			if (boltRows.Count <= 0)
			{
				return;
			}
			// Keeps the first row of each distinct combination of bolt count, assembly name and
			// grade, in input order. For rows (4, M20, 8.8), (4, M20, 8.8), (6, M20, 8.8) the
			// first and third remain. The first row is always kept, and each later row is kept
			// only when no kept row matches all three values.
			List<BoltCheckResData> designRows = new List<BoltCheckResData>();
			foreach (BoltCheckResData row in boltRows)
			{
				if (designRows.Count == 0)
				{
					designRows.Add(row);
				}
				else if (!designRows.Any((BoltCheckResData r) => r.NbrOfBolts == row.NbrOfBolts && r.BoltAssemblyName == row.BoltAssemblyName && r.Grade == row.Grade))
				{
					designRows.Add(row);
				}
			}
			// Every resource lookup passes model.RequiredCulture, so headers and captions come
			// from the report culture instead of the thread culture.
			ResourceManager resourceManager = ConModeler.Properties.Resources.ResourceManager;
			ForceConverter forceConverter = new ForceConverter();
			// Converting 1.0 with "signOnly" returns just the unit sign, used in the column
			// headers. forceUnit is for forces and checkUnit is for utilizations.
			string forceUnit = (string)(object)forceConverter.Convert((object)1.0, typeof(string), (object)"signOnly", null);
			// Each converter is created once and reused for every cell below, always with
			// model.RequiredCulture.
			BooleanToOkNotOKStringConverter booleanToOkNotOKStringConverter = new BooleanToOkNotOKStringConverter();
			CheckStatusConverter checkStatusConverter = new CheckStatusConverter();
			StraightConverter checkValueConverter = new CheckValueConverter();
			string checkUnit = (string)(object)checkValueConverter.Convert((object)1.0, typeof(string), (object)"signOnly", null);
			SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
			// Column order here must match the cell order built for each row below, which repeats
			// the same conditions in the same sequence. The capacity of 14 is only an initial
			// size.
			List<string> headerCells = new List<string>(14);
			headerCells.Add(resourceManager.GetString("Shape", model.RequiredCulture));
			headerCells.Add(resourceManager.GetString("Name", model.RequiredCulture));
			headerCells.Add(resourceManager.GetString("GradeCaption", model.RequiredCulture));
			headerCells.Add(resourceManager.GetString("Loads", model.RequiredCulture));
			headerCells.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("T", "f"), forceUnit));
			if (boltShearAvailable)
			{
				headerCells.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("V", "f"), forceUnit));
			}
			headerCells.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("B", "r"), forceUnit));
			headerCells.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "t"), checkUnit));
			if (boltShearAvailable)
			{
				headerCells.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), checkUnit));
			}
			// The interaction column depends only on isDataBp, not on boltShearAvailable, so it
			// can appear without the shear columns.
			if (!isDataBp)
			{
				headerCells.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts"), checkUnit));
			}
			// GetDetailing is queried again for every row, so the Detailing header and its cells
			// appear or vanish together.
			if (model.Editor.GetDetailing())
			{
				headerCells.Add(resourceManager.GetString("Detailing", model.RequiredCulture));
			}
			headerCells.Add(resourceManager.GetString("Status", model.RequiredCulture));
			// A boltOutputType of 0 titles the table Bolts, and any other value uses the anchors
			// caption. The same test later chooses bolt or anchor results for the detail chapters.
			// Everything appended from here up to the closing </table> after the last row forms
			// one table.
			if (boltOutputType == 0)
			{
				ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, resourceManager.GetString("Bolts", model.RequiredCulture), model.RequiredCulture, headerCells.ToArray());
			}
			else
			{
				ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, resourceManager.GetString("AnchorsCaption", model.RequiredCulture), model.RequiredCulture, headerCells.ToArray());
			}
			// Yields a dictionary of row groups keyed by plate index and a separate list whose
			// rows are written after all plate groups, without a picture.
			model.GetGroupedBoltResults(out var boltResultsByPlateMain, out var boltResultsByPlateCentral, boltOutputType);
			uint pictureCounter = 1u;
			foreach (KeyValuePair<int, IList<BoltCheckResData>> plateGroup in boltResultsByPlateMain)
			{
				// The dictionary key is used directly as an index into AllPlates, so it must be a
				// valid plate index.
				IPlate groupPlate = model.Editor.ConnectionModel.AllPlates[plateGroup.Key];
				// The random hash plus the running counter pictureCounter gives each picture its own file
				// name in OutputDir. pictureCounter increments after use, so with hash 12345 the first file
				// is "picPlateBLT123451.png".
				uint pictureHash = (uint)Guid.NewGuid().GetHashCode();
				Scene2D plateScene = new Scene2D();
				// Draws the group's plate into a fresh scene, which is saved as one PNG per plate
				// group.
				ConnItemReportModel.DrawPlateShape(plateScene, groupPlate, model.Editor.ConnectionModel, shiftToPositiveZ: false, model.Editor.Owner.UnitsProvider, true, false, true);
				string picturePath = Path.Combine(model.OutputDir, "picPlateBLT" + pictureHash + pictureCounter++ + ".png");
				// The default picture size is 100 × 100 px, and pageBreakRow is the row number from which
				// page breaks are allowed.
				double pictureWidth = 100.0;
				double pictureHeight = 100.0;
				int pageBreakRow = 11;
				// Tall plates with many rows get a taller picture and a later break point. With
				// bounds 50 wide and 200 high the ratio is 4. If the group has 12 rows (12 ≥ 11),
				// the picture becomes 300 px high and rows 1 to 24 avoid page breaks. With 10 rows
				// the defaults stay.
				if (plateScene.Bounds.Height / plateScene.Bounds.Width > 3.0 && plateGroup.Value.Count >= pageBreakRow)
				{
					pictureHeight = 300.0;
					pageBreakRow = 25;
				}
				// extraHeight pads the picture height before it is divided among the rows. With
				// the tall case above, (300 + 20) / 12 gives 26 px per row after truncation to
				// int.
				int extraHeight = 20;
				ConnReportHelper.CreatePNGFileFromScene2D(plateScene, pictureWidth, pictureHeight, picturePath);
				// Only the group's first row carries this cell, and its rowspan makes it cover the
				// remaining rows.
				string pictureCell = $"<img src=\"{picturePath}\" alt=\"\" />\r\n";
				bool isFirstRow = true;
				int rowNumber = 1;
				int rowCount = plateGroup.Value.Count;
				foreach (BoltCheckResData boltResult in plateGroup.Value)
				{
					// Spreads the picture height plus 20 px over the group's rows as a minimum row
					// height, e.g. (100 + 20) / 4 rows = 30 px. Rows numbered below pageBreakRow (rows 1
					// to 10 by default) get page-break-after: avoid so the picture stays with its
					// first rows. Later rows may break.
					string rowStyle = ((rowNumber < pageBreakRow) ? $"style=\" page-break-after: avoid; min-height: {(int)((pictureHeight + (double)extraHeight) / (double)rowCount)}px\" " : $"style=\"min-height: {(int)((pictureHeight + (double)extraHeight) / (double)rowCount)}px\" ");
					// The first row of a group has one more cell than later rows: the picture,
					// under the Shape header. Later rows rely on the rowspan to fill that column.
					if (isFirstRow)
					{
						List<Tuple<string, string>> firstRowCells = new List<Tuple<string, string>>(14);
						// The rowspan equals the group size, e.g. 4 for a plate with four bolt
						// rows, so the image sits beside all of them.
						firstRowCells.Add(new Tuple<string, string>(pictureCell, "rowspan=\"" + plateGroup.Value.Count + "\""));
						firstRowCells.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)boltResult).Name, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						firstRowCells.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)boltResult.BoltAssemblyName, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						firstRowCells.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)boltResult).LoadCase, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						firstRowCells.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)boltResult.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (boltShearAvailable)
						{
							// The shear column shows the largest entry of BoltShearForces.
							// Enumerable.Max throws on an empty sequence, so each row needs at
							// least one shear force whenever shear is available.
							firstRowCells.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)Enumerable.Max(boltResult.BoltShearForces), typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						firstRowCells.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)boltResult.BoltBearingResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						firstRowCells.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)boltResult.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (boltShearAvailable)
						{
							firstRowCells.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)boltResult.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (!isDataBp)
						{
							firstRowCells.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)boltResult.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (model.Editor.GetDetailing())
						{
							firstRowCells.Add(new Tuple<string, string>((string)(object)booleanToOkNotOKStringConverter.Convert((object)boltResult.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						firstRowCells.Add(new Tuple<string, string>((string)(object)checkStatusConverter.Convert((object)((BaseCheckResData)boltResult).CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));
						ConnReportHelper.AppendTableLineWithAttributes(sb, firstRowCells.ToArray(), rowStyle);
						// Cleared after the first row so the picture cell is emitted once per
						// plate group.
						isFirstRow = false;
					}
					else
					{
						// Same cells as the first row minus the picture, in the same order and
						// under the same conditions.
						List<Tuple<string, string>> rowCells = new List<Tuple<string, string>>(14);
						rowCells.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)boltResult).Name, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						rowCells.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)boltResult.BoltAssemblyName, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						rowCells.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)boltResult).LoadCase, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						rowCells.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)boltResult.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (boltShearAvailable)
						{
							rowCells.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)Enumerable.Max(boltResult.BoltShearForces), typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						rowCells.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)boltResult.BoltBearingResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						rowCells.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)boltResult.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (boltShearAvailable)
						{
							rowCells.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)boltResult.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (!isDataBp)
						{
							rowCells.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)boltResult.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (model.Editor.GetDetailing())
						{
							rowCells.Add(new Tuple<string, string>((string)(object)booleanToOkNotOKStringConverter.Convert((object)boltResult.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						rowCells.Add(new Tuple<string, string>((string)(object)checkStatusConverter.Convert((object)((BaseCheckResData)boltResult).CheckStatus, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						ConnReportHelper.AppendTableLineWithAttributes(sb, rowCells.ToArray(), rowStyle);
					}
					rowNumber++;
				}
			}
			// Rows outside the plate groups get no picture and no rowspan, so each row starts with
			// its name cell.
			foreach (BoltCheckResData centralResult in boltResultsByPlateCentral)
			{
				// The list mixes plain converted values with (text, attribute) tuples and is
				// passed as one object array. Only the assembly name and bearing cells here carry
				// a tuple.
				List<object> centralCells = new List<object>(14);
				centralCells.Add(specialCharactersConverter.Convert((object)((BaseCheckResData)centralResult).Name, typeof(string), (object)null, model.RequiredCulture));
				centralCells.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)centralResult.BoltAssemblyName, typeof(string), (object)null, model.RequiredCulture), string.Empty));
				centralCells.Add(specialCharactersConverter.Convert((object)((BaseCheckResData)centralResult).LoadCase, typeof(string), (object)null, model.RequiredCulture));
				centralCells.Add(forceConverter.Convert((object)centralResult.BoltTensionForce, typeof(string), (object)null, model.RequiredCulture));
				if (boltShearAvailable)
				{
					centralCells.Add(forceConverter.Convert((object)Enumerable.Max(centralResult.BoltShearForces), typeof(string), (object)null, model.RequiredCulture));
				}
				centralCells.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)centralResult.BoltBearingResistance, typeof(string), (object)null, model.RequiredCulture), "class=\"right\" "));
				// The cone breakout resistance cell is added only for isDataBp models whose
				// analysis setup has a cone breakout check type that ApplyTensionConeBreakoutCheck
				// accepts.
				if (isDataBp && AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
				{
					centralCells.Add(forceConverter.Convert((object)centralResult.ConeBreakoutResistance, typeof(string), (object)null, model.RequiredCulture));
				}
				centralCells.Add(checkValueConverter.Convert((object)centralResult.UnityCheckTension, typeof(string), (object)null, model.RequiredCulture));
				if (boltShearAvailable)
				{
					centralCells.Add(checkValueConverter.Convert((object)centralResult.UnityCheckShear, typeof(string), (object)null, model.RequiredCulture));
				}
				if (!isDataBp)
				{
					centralCells.Add(checkValueConverter.Convert((object)centralResult.InteractionTensionShear, typeof(string), (object)null, model.RequiredCulture));
				}
				// Pry-out and edge failure are written as OK/not-OK text only when shear is
				// available and isDataBp is true. The & operator on two bools evaluates both sides
				// but gives the same result as &&.
				if (boltShearAvailable & isDataBp)
				{
					centralCells.Add(booleanToOkNotOKStringConverter.Convert((object)centralResult.ConcretePryOutfailure, typeof(string), (object)null, model.RequiredCulture));
				}
				if (boltShearAvailable & isDataBp)
				{
					centralCells.Add(booleanToOkNotOKStringConverter.Convert((object)centralResult.ConcreteEdgefailure, typeof(string), (object)null, model.RequiredCulture));
				}
				if (model.Editor.GetDetailing())
				{
					centralCells.Add(booleanToOkNotOKStringConverter.Convert((object)centralResult.Detailing, typeof(string), (object)null, model.RequiredCulture));
				}
				centralCells.Add(checkStatusConverter.Convert((object)((BaseCheckResData)centralResult).CheckStatus, typeof(string), (object)null, model.RequiredCulture));
				ConnReportHelper.AppendTableLine2(sb, centralCells.ToArray());
			}
			// Closes the results table, which holds both the plate rows and the rows after them.
			sb.AppendLine("</table>");
			// A new GUID per call gives the chapter a fresh id each time this section is written,
			// e.g. once for bolts and once for anchors in one report.
			string designDataId = "ResTable_BoltsDesign_" + Guid.NewGuid().ToString();
			string designDataTitle = resourceManager.GetString("DesignData", model.RequiredCulture);
			sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, designDataTitle, designDataId, false, false, model.RequiredCulture));
			// The design table lists the deduplicated designRows, with columns from
			// GetBoltDesignTableColDef and alternating row backgrounds.
			string html = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(designRows, GetBoltDesignTableColDef(model.RequiredCulture, model))
			{
				UseAlternatingRowBackground = true
			}, model.RequiredCulture).ToHtmlString();
			sb.Append(html);
			// The legend depends on ExplanationTableType. Standard writes a symbol table here,
			// Full only records items in explanationTable, and any other value writes nothing.
			if (model.Setup.Explanation)
			{
				if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.Standard)
				{
					string explanationId = "ChapterHeader" + Guid.NewGuid().ToString();
					sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resourceManager.GetString("Explanation", model.RequiredCulture), explanationId, false, false, model.RequiredCulture));
					sb.AppendLine("<table class=\"nogrid\">");
					// The Standard legend lists symbols in a fixed order. Its shear-related lines,
					// including the interaction line, appear only when IsBoltShearAvailable is
					// true.
					ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("T", "f"), resourceManager.GetString("CISC_BoltTensionForce", model.RequiredCulture));
					if (model.Editor.IsBoltShearAvailable())
					{
						ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "f"), resourceManager.GetString("BoltShearForce", model.RequiredCulture));
					}
					ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("T", "r"), resourceManager.GetString("BoltTensionResistanceTr", model.RequiredCulture));
					ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("B", "r"), resourceManager.GetString("BoltBearingResistanceBr", model.RequiredCulture));
					if (model.Editor.IsBoltShearAvailable())
					{
						ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("V", "r"), resourceManager.GetString("BoltShearResistanceVr", model.RequiredCulture));
					}
					ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "t"), resourceManager.GetString("UtilizationTens", model.RequiredCulture));
					if (model.Editor.IsBoltShearAvailable())
					{
						ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), resourceManager.GetString("UtilizationShear", model.RequiredCulture));
						ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts"), resourceManager.GetString("UtilizationTensShearUTTS", model.RequiredCulture));
					}
					sb.AppendLine("</table>");
				}
				if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.Full)
				{
					// Each item is added only if it is absent. Calling this for bolts and then for
					// anchors therefore leaves one entry per item, in first-added order.
					if (!explanationTable.Contains(ExplanationTableItem.Tf))
					{
						explanationTable.Add(ExplanationTableItem.Tf);
					}
					if (!explanationTable.Contains(ExplanationTableItem.Tr))
					{
						explanationTable.Add(ExplanationTableItem.Tr);
					}
					if (model.Editor.IsBoltShearAvailable() && !explanationTable.Contains(ExplanationTableItem.V))
					{
						explanationTable.Add(ExplanationTableItem.V);
					}
					if (!explanationTable.Contains(ExplanationTableItem.Vr))
					{
						explanationTable.Add(ExplanationTableItem.Vr);
					}
					// These two items re-evaluate the isDataBp test from the connection model:
					// Vrds is added for isDataBp models and UttsCAN for the others.
					if (ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && !explanationTable.Contains(ExplanationTableItem.Vrds))
					{
						explanationTable.Add(ExplanationTableItem.Vrds);
					}
					if (!explanationTable.Contains(ExplanationTableItem.Br))
					{
						explanationTable.Add(ExplanationTableItem.Br);
					}
					if (!explanationTable.Contains(ExplanationTableItem.Utt))
					{
						explanationTable.Add(ExplanationTableItem.Utt);
					}
					if (model.Editor.IsBoltShearAvailable() && !explanationTable.Contains(ExplanationTableItem.Uts))
					{
						explanationTable.Add(ExplanationTableItem.Uts);
					}
					if (!ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && !explanationTable.Contains(ExplanationTableItem.UttsCAN))
					{
						explanationTable.Add(ExplanationTableItem.UttsCAN);
					}
					// Vrdcp and Vrdc are added only when isDataBp and shear availability both
					// hold, the same condition as the pry-out and edge cells.
					if (ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel) && model.Editor.IsBoltShearAvailable())
					{
						if (!explanationTable.Contains(ExplanationTableItem.Vrdcp))
						{
							explanationTable.Add(ExplanationTableItem.Vrdcp);
						}
						if (!explanationTable.Contains(ExplanationTableItem.Vrdc))
						{
							explanationTable.Add(ExplanationTableItem.Vrdc);
						}
					}
				}
			}
			// Detail chapters are written only for Formulas set to Full or Extreme. Other settings
			// end the section after the legend.
			if (model.Setup.Formulas == ReportSetupData.eFormulas.Full || model.Setup.Formulas == ReportSetupData.eFormulas.Extreme)
			{
				// Full uses every result of the chosen kind from the model, not the boltResults
				// argument.
				IList<BoltCheckResData> detailResults = ((boltOutputType == 0) ? model.BoltResults : model.BoltResultsAnchor);
				// Extreme replaces that list with a one-element list holding the model's extreme
				// result, so exactly one detail chapter is written.
				if (model.Setup.Formulas == ReportSetupData.eFormulas.Extreme)
				{
					List<BoltCheckResData> extremeResults = new List<BoltCheckResData>();
					extremeResults.Add((boltOutputType == 0) ? model.ExtremeBoltResult : model.ExtremeBoltResultAnchor);
					detailResults = extremeResults;
				}
				foreach (BoltCheckResData detailResult in detailResults)
				{
					// The id suffix is the int hash code of a new GUID rendered as text, so it may
					// be negative, e.g. ResTable_BoltsDetail_-1234.
					string detailId = "ResTable_BoltsDetail_" + Guid.NewGuid().GetHashCode().ToString();
					// DetailResultFor is a format string whose {0} receives the result's name.
					string detailTitle = string.Format(resourceManager.GetString("DetailResultFor", model.RequiredCulture), detailResult.Name);
					sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, detailTitle, detailId, false, false, model.RequiredCulture));
					// The HTML returned by DetailViewFactoryCAN.ResultDetails for this result is
					// appended right after its chapter header.
					sb.Append(DetailViewFactoryCAN.ResultDetails(detailResult));
				}
			}
		}
	}
}

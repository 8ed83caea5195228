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
		/// Writes the bolts or anchors section into sb: a per-bolt results table, a design data
		/// table, explanations and optional detailed results. An empty boltResults list writes
		/// nothing.
		/// </summary>
		private static void AddResTableBolts(IList<BoltCheckResData> boltResults, StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable, ConnOutputType boltOutputType)
		{
			bool isDataBp = ConnectionModelHelper.GetIsDataBp(model.Editor.ConnectionModel);
			bool flag = model.Editor.IsBoltShearAvailable();
			model.Editor.GetDetailing();
			IList<BoltCheckResData> list = boltResults;
			if (list.Count <= 0)
			{
				return;
			}
			// Keeps the first row for each combination of bolt count, assembly name and grade.
			// This shorter list feeds the design data table, so repeated bolt layouts are listed
			// once, in their original order.
			List<BoltCheckResData> list2 = new List<BoltCheckResData>();
			foreach (BoltCheckResData row in list)
			{
				if (list2.Count == 0)
				{
					list2.Add(row);
				}
				else if (!list2.Any((BoltCheckResData r) => r.NbrOfBolts == row.NbrOfBolts && r.BoltAssemblyName == row.BoltAssemblyName && r.Grade == row.Grade))
				{
					list2.Add(row);
				}
			}
			ResourceManager resourceManager = ConModeler.Properties.Resources.ResourceManager;
			ForceConverter forceConverter = new ForceConverter();
			// Converting 1.0 with "signOnly" returns just the unit sign, used in the column
			// headers. text is for forces and text2 is for utilizations.
			string text = (string)(object)forceConverter.Convert((object)1.0, typeof(string), (object)"signOnly", null);
			BooleanToOkNotOKStringConverter booleanToOkNotOKStringConverter = new BooleanToOkNotOKStringConverter();
			CheckStatusConverter checkStatusConverter = new CheckStatusConverter();
			StraightConverter checkValueConverter = new CheckValueConverter();
			string text2 = (string)(object)checkValueConverter.Convert((object)1.0, typeof(string), (object)"signOnly", null);
			SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();
			// Header columns are added under the same conditions as the main-plate row cells
			// below: shear columns only when bolt shear is available, interaction only outside
			// base plates, detailing only when enabled. Change both places together.
			List<string> list3 = new List<string>(14);
			list3.Add(resourceManager.GetString("Shape", model.RequiredCulture));
			list3.Add(resourceManager.GetString("Name", model.RequiredCulture));
			list3.Add(resourceManager.GetString("GradeCaption", model.RequiredCulture));
			list3.Add(resourceManager.GetString("Loads", model.RequiredCulture));
			list3.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("T", "f"), text));
			if (flag)
			{
				list3.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("V", "f"), text));
			}
			list3.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("B", "r"), text));
			list3.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "t"), text2));
			if (flag)
			{
				list3.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), text2));
			}
			if (!isDataBp)
			{
				list3.Add(string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "ts"), text2));
			}
			if (model.Editor.GetDetailing())
			{
				list3.Add(resourceManager.GetString("Detailing", model.RequiredCulture));
			}
			list3.Add(resourceManager.GetString("Status", model.RequiredCulture));
			if (boltOutputType == 0)
			{
				ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, resourceManager.GetString("Bolts", model.RequiredCulture), model.RequiredCulture, list3.ToArray());
			}
			else
			{
				ProtocolHelpersCs.AppendHeaderTableLine2(3, sb, resourceManager.GetString("AnchorsCaption", model.RequiredCulture), model.RequiredCulture, list3.ToArray());
			}
			// Main results are grouped by plate index, which is used as a key into AllPlates for
			// the picture. Central results come as a flat list.
			model.GetGroupedBoltResults(out var boltResultsByPlateMain, out var boltResultsByPlateCentral, boltOutputType);
			uint num = 1u;
			foreach (KeyValuePair<int, IList<BoltCheckResData>> item in boltResultsByPlateMain)
			{
				IPlate obj = model.Editor.ConnectionModel.AllPlates[item.Key];
				// The random hash plus the running counter num gives each picture its own file
				// name in OutputDir. num increments after use, so with hash 12345 the first file
				// is "picPlateBLT123451.png".
				uint num2 = (uint)Guid.NewGuid().GetHashCode();
				Scene2D scene2D = new Scene2D();
				ConnItemReportModel.DrawPlateShape(scene2D, obj, model.Editor.ConnectionModel, shiftToPositiveZ: false, model.Editor.Owner.UnitsProvider, true, false, true);
				string text3 = Path.Combine(model.OutputDir, "picPlateBLT" + num2 + num++ + ".png");
				// The default picture size is 100 × 100 px, and num5 is the row number from which
				// page breaks are allowed.
				double num3 = 100.0;
				double num4 = 100.0;
				int num5 = 11;
				// A plate more than three times taller than wide, with at least 11 bolts, gets a
				// 300 px tall picture, and page breaks are held back until row 25 instead of row
				// 11.
				if (scene2D.Bounds.Height / scene2D.Bounds.Width > 3.0 && item.Value.Count >= num5)
				{
					num4 = 300.0;
					num5 = 25;
				}
				int num6 = 20;
				ConnReportHelper.CreatePNGFileFromScene2D(scene2D, num3, num4, text3);
				string text4 = $"<img src=\"{text3}\" alt=\"\" />\r\n";
				bool flag2 = true;
				int num7 = 1;
				int num8 = item.Value.Count;
				foreach (BoltCheckResData item2 in item.Value)
				{
					// Spreads the picture height plus 20 px over the group's rows as a minimum row
					// height, e.g. (100 + 20) / 4 rows = 30 px. Rows numbered below num5 (rows 1
					// to 10 by default) get page-break-after: avoid so the picture stays with its
					// first rows. Later rows may break.
					string text5 = ((num7 < num5) ? $"style=\" page-break-after: avoid; min-height: {(int)((num4 + (double)num6) / (double)num8)}px\" " : $"style=\"min-height: {(int)((num4 + (double)num6) / (double)num8)}px\" ");
					// Only the first row of a plate group carries the picture cell, with a rowspan
					// equal to the group size. Later rows leave that cell out so their columns
					// still line up.
					if (flag2)
					{
						List<Tuple<string, string>> list4 = new List<Tuple<string, string>>(14);
						list4.Add(new Tuple<string, string>(text4, "rowspan=\"" + item.Value.Count + "\""));
						list4.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)item2).Name, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						list4.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)item2.BoltAssemblyName, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						list4.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)item2).LoadCase, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						list4.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)item2.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (flag)
						{
							list4.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)Enumerable.Max(item2.BoltShearForces), typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						list4.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)item2.BoltBearingResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						list4.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)item2.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (flag)
						{
							list4.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)item2.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (!isDataBp)
						{
							list4.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)item2.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (model.Editor.GetDetailing())
						{
							list4.Add(new Tuple<string, string>((string)(object)booleanToOkNotOKStringConverter.Convert((object)item2.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						list4.Add(new Tuple<string, string>((string)(object)checkStatusConverter.Convert((object)((BaseCheckResData)item2).CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));
						ConnReportHelper.AppendTableLineWithAttributes(sb, list4.ToArray(), text5);
						flag2 = false;
					}
					else
					{
						List<Tuple<string, string>> list5 = new List<Tuple<string, string>>(14);
						list5.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)item2).Name, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						list5.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)item2.BoltAssemblyName, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						list5.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)((BaseCheckResData)item2).LoadCase, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						list5.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)item2.BoltTensionForce, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (flag)
						{
							list5.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)Enumerable.Max(item2.BoltShearForces), typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						list5.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)item2.BoltBearingResistance, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						list5.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)item2.UnityCheckTension, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						if (flag)
						{
							list5.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)item2.UnityCheckShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (!isDataBp)
						{
							list5.Add(new Tuple<string, string>((string)(object)checkValueConverter.Convert((object)item2.InteractionTensionShear, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						if (model.Editor.GetDetailing())
						{
							list5.Add(new Tuple<string, string>((string)(object)booleanToOkNotOKStringConverter.Convert((object)item2.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
						}
						list5.Add(new Tuple<string, string>((string)(object)checkStatusConverter.Convert((object)((BaseCheckResData)item2).CheckStatus, typeof(string), (object)null, model.RequiredCulture), string.Empty));
						ConnReportHelper.AppendTableLineWithAttributes(sb, list5.ToArray(), text5);
					}
					num7++;
				}
			}
			// Central-plate results have no picture cell. Name, load case and the force or check
			// values are plain objects. Assembly name and bearing resistance are passed as tuples
			// carrying cell attributes.
			foreach (BoltCheckResData item3 in boltResultsByPlateCentral)
			{
				List<object> list6 = new List<object>(14);
				list6.Add(specialCharactersConverter.Convert((object)((BaseCheckResData)item3).Name, typeof(string), (object)null, model.RequiredCulture));
				list6.Add(new Tuple<string, string>((string)specialCharactersConverter.Convert((object)item3.BoltAssemblyName, typeof(string), (object)null, model.RequiredCulture), string.Empty));
				list6.Add(specialCharactersConverter.Convert((object)((BaseCheckResData)item3).LoadCase, typeof(string), (object)null, model.RequiredCulture));
				list6.Add(forceConverter.Convert((object)item3.BoltTensionForce, typeof(string), (object)null, model.RequiredCulture));
				if (flag)
				{
					list6.Add(forceConverter.Convert((object)Enumerable.Max(item3.BoltShearForces), typeof(string), (object)null, model.RequiredCulture));
				}
				list6.Add(new Tuple<string, string>((string)(object)forceConverter.Convert((object)item3.BoltBearingResistance, typeof(string), (object)null, model.RequiredCulture), "class=\"right\" "));
				// The cone breakout resistance column appears only for base plates whose analysis
				// setup applies the tension cone breakout check.
				if (isDataBp && AnchorageTypeFactory.ApplyTensionConeBreakoutCheck(model.Editor.ConnectionAnalysisSetup.ConeBreakoutCheckType))
				{
					list6.Add(forceConverter.Convert((object)item3.ConeBreakoutResistance, typeof(string), (object)null, model.RequiredCulture));
				}
				list6.Add(checkValueConverter.Convert((object)item3.UnityCheckTension, typeof(string), (object)null, model.RequiredCulture));
				if (flag)
				{
					list6.Add(checkValueConverter.Convert((object)item3.UnityCheckShear, typeof(string), (object)null, model.RequiredCulture));
				}
				if (!isDataBp)
				{
					list6.Add(checkValueConverter.Convert((object)item3.InteractionTensionShear, typeof(string), (object)null, model.RequiredCulture));
				}
				// The pry-out and edge failure cells appear only for base plates when bolt shear
				// is available.
				if (flag & isDataBp)
				{
					list6.Add(booleanToOkNotOKStringConverter.Convert((object)item3.ConcretePryOutfailure, typeof(string), (object)null, model.RequiredCulture));
				}
				if (flag & isDataBp)
				{
					list6.Add(booleanToOkNotOKStringConverter.Convert((object)item3.ConcreteEdgefailure, typeof(string), (object)null, model.RequiredCulture));
				}
				if (model.Editor.GetDetailing())
				{
					list6.Add(booleanToOkNotOKStringConverter.Convert((object)item3.Detailing, typeof(string), (object)null, model.RequiredCulture));
				}
				list6.Add(checkStatusConverter.Convert((object)((BaseCheckResData)item3).CheckStatus, typeof(string), (object)null, model.RequiredCulture));
				ConnReportHelper.AppendTableLine2(sb, list6.ToArray());
			}
			// Closes the table that the header call opened.
			sb.AppendLine("</table>");
			// GUID-based ids keep chapter anchors distinct when this section is written more than
			// once in a report.
			string text6 = "ResTable_BoltsDesign_" + Guid.NewGuid().ToString();
			string text7 = resourceManager.GetString("DesignData", model.RequiredCulture);
			sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, text7, text6, false, false, model.RequiredCulture));
			string html = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(list2, GetBoltDesignTableColDef(model.RequiredCulture, model))
			{
				UseAlternatingRowBackground = true
			}, model.RequiredCulture).ToHtmlString();
			sb.Append(html);
			// The Standard type writes its own explanation table here. The Full type only adds
			// items to the caller's list, and the Contains checks keep each item once even across
			// repeated calls.
			if (model.Setup.Explanation)
			{
				if (model.Setup.ExplanationTableType == ReportSetupData.eExplanationTableType.Standard)
				{
					string text8 = "ChapterHeader" + Guid.NewGuid().ToString();
					sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, resourceManager.GetString("Explanation", model.RequiredCulture), text8, false, false, model.RequiredCulture));
					sb.AppendLine("<table class=\"nogrid\">");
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
			// Full detail writes every result of the chosen output type. Extreme writes only the
			// single extreme result.
			if (model.Setup.Formulas == ReportSetupData.eFormulas.Full || model.Setup.Formulas == ReportSetupData.eFormulas.Extreme)
			{
				IList<BoltCheckResData> list7 = ((boltOutputType == 0) ? model.BoltResults : model.BoltResultsAnchor);
				if (model.Setup.Formulas == ReportSetupData.eFormulas.Extreme)
				{
					List<BoltCheckResData> list8 = new List<BoltCheckResData>();
					list8.Add((boltOutputType == 0) ? model.ExtremeBoltResult : model.ExtremeBoltResultAnchor);
					list7 = list8;
				}
				foreach (BoltCheckResData item4 in list7)
				{
					string text9 = "ResTable_BoltsDetail_" + Guid.NewGuid().GetHashCode().ToString();
					string text10 = string.Format(resourceManager.GetString("DetailResultFor", model.RequiredCulture), item4.Name);
					sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, text10, text9, false, false, model.RequiredCulture));
					sb.Append(DetailViewFactoryCAN.ResultDetails(item4));
				}
			}
		}
	}
}

/*
 * Writes the Canadian code-check results into an HTML report held in a StringBuilder, with a
 * separate method for the code-setup table. CreateDetailedReport reads the connection's analysis
 * check type and picks which result tables to append, in a fixed order. The anchor-compression
 * table draws one plate picture per plate group, writes it as a PNG into the output directory, and
 * spans that picture over the plate's rows. Symbol explanations are either written inline or
 * collected into the caller's shared explanationTable list, depending on the report setup. The
 * total-capacity section renders images on the WPF dispatcher before linking them from the HTML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using GALVENO.UI.Common.Converters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common;
using SyneLin.Connections.Model;
using SyneLin.WsBase.Converters;
using SyneLin.WsLibCssService.PlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using Unity;


namespace ConModeler.Report.HtmlReport.Canada
{
	[Obsolete]
	internal partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
	{
		#region contructor

		public CheckResultsReportCAN_Obsolete()
		{
		}

		#endregion

		#region public methods

		/// <summary>
		/// Appends every result section for one connection item to report, in the order the calls
		/// appear. explanationTable is shared with the caller; sections add symbol keys to it when
		/// the setup asks for a common explanation table.
		/// </summary>
		public void CreateDetailedReport(StringBuilder report, ConnItemReportModel model,
			IList<ExplanationTableItem> explanationTable)
		{
			// Standard, EmpiricStiffnessUkk and TotalCapacity checks all get the full set of
			// plate, bolt, anchor, weld, concrete, shear and buckling tables. EmpiricStiffness
			// gets only the stiffness tables below. Any other check type appends nothing.
			if (((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck ==
				ConnectionHeaderData.AnalysisCheckType.Standard) ||
				((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck ==
				ConnectionHeaderData.AnalysisCheckType.EmpiricStiffnessUkk) ||
				((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck ==
				ConnectionHeaderData.AnalysisCheckType.TotalCapacity))
			{

				// For a total-capacity check, the capacity table and its pictures come first,
				// ahead of the summary.
				if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck ==
					ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
					AddResTableTotalCapacity(report, model);
				AddResTableSummary(report, model);
				// Plate results and the connection pictures are written only when the setup
				// enables plate results; every later table is written either way.
				if (model.Setup.ResPlates)
				{
					AddResTablePlate(report, model, explanationTable);
					CheckResultsReportHelper.AddResultConnectionPictures(report, model);
				}
				// Each Add call appends its own chapter, so moving a call changes where that
				// chapter appears in the final HTML.
				AddResTableBoltsPre(model.BoltResultsPre, report, model, explanationTable);
				AddResTableBolts(model.BoltResults, report, model, explanationTable, ConnOutputType.Standard);

				AddResTableAnchors(model.BoltResultsAnchor, report, model, explanationTable);

				AddResTableAnchorsCompression(model.BoltsAnchorCompression, report, model, explanationTable);

				AddResTableWelds(report, model, explanationTable);

				AddResTableConcreteBlocks(report, model, explanationTable);

				AddResTableBasePlateShear(report, model, explanationTable);


				AddResTableBuckling(report, model);
			}
			// This test is separate from the branch above and does not overlap it, because
			// EmpiricStiffness is not one of the three types tested there.
			if ((model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == 
				ConnectionHeaderData.AnalysisCheckType.EmpiricStiffness)
			{
				AddResTableStiffness(report, model, explanationTable);

				AddResTableStiffnessAxial(report, model, explanationTable);
			}
		}

		/// <summary>
		/// Builds the anchor-compression table. boltResults only decides whether the section is
		/// written and feeds the "All" formulas; the table rows come from
		/// model.GetGroupedBoltResults with ConnOutputType.Anchor, grouped by plate.
		/// </summary>
		private static void AddResTableAnchorsCompression(IList<BoltCheckResData> boltResults, StringBuilder sb,
			ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
		{
			IList<BoltCheckResData> boltList = boltResults;
			// With an empty list, nothing is appended: no header, no closing tag, no explanation
			// and no formulas.
			if (boltList.Count > 0)
			{
				List<BoltCheckResData> lst = new List<BoltCheckResData>();
				foreach (BoltCheckResData row in boltList)
				{
					if (lst.Count == 0)
					{
						lst.Add(row);
					}
					else if (!lst.Any(item => item.Name == row.Name))
					{
						lst.Add(row);
					}
				}

				ResourceManager res = Properties.Resources.ResourceManager;

				ForceConverter forceConv = new ForceConverter();
				BendMomentConverter bmConv = new BendMomentConverter();
				// The converters are called on 1.0 with "signOnly" to get just the unit text for
				// the column headers, for example a force unit for C_f and a moment unit for M.
				var sign0 = (string)forceConv.Convert(1.0, typeof(string), "signOnly", null);
				var sign0M = (string)bmConv.Convert(1.0, typeof(string), "signOnly", null);
				var check = new BooleanToOkNotOKStringConverter();


				CheckStatusConverter csConv = new CheckStatusConverter();
				var sign4 = (string)new CheckValueConverter().Convert(1.0, typeof(string), "signOnly", null);
				SpecialCharactersConverter specialCharactersConv = new SpecialCharactersConverter();

				//Get components detailing
				model.Editor.GetDetailing();

				// Fourteen fixed headers: shape, name, assembly, loads, three acting values, three
				// resistances and four utilisations. Every data row must supply cells in this same
				// order.
				List<string> tmpList = new List<string>(14)
				{
					res.GetString("Shape", model.RequiredCulture),
					res.GetString("Name", model.RequiredCulture),
					res.GetString("BoltAssembly", model.RequiredCulture),
					res.GetString("Loads", model.RequiredCulture),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("C", "f"), sign0),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("V", "f"), sign0),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("M", ""), sign0M),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("C", "r"), sign0),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("V", "r"), sign0),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("M", "r"), sign0M),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "c"), sign4),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "s"), sign4),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "b"), sign4),
					string.Format("{0} <br/>[{1}]", ProtocolHelpersCs.WriteSubscriptValue("Ut", "cb"), sign4)
				};

				// The optional Detailing column is added here, before Status. The same
				// GetDetailing test guards the Detailing cell in both row branches, so the header
				// and row cell counts stay equal.
				if (model.Editor.GetDetailing())
				{
					tmpList.Add(res.GetString("Detailing", model.RequiredCulture));
				}
				tmpList.Add(res.GetString("Status", model.RequiredCulture));
				// Writes a level-3 caption and the header row for the columns collected above.
				ProtocolHelpersCs.AppendHeaderTableLine2(3, sb,
					res.GetString("AnchorsCaptionComp", model.RequiredCulture), model.RequiredCulture, tmpList.ToArray());

				IDictionary<int, IList<BoltCheckResData>> boltResults1;
				IList<BoltCheckResData> resAll;

				// boltResults1 maps a plate key to that plate's anchor results; the key is used to
				// look up the plate in AllPlates.
				model.GetGroupedBoltResults(out boltResults1, out resAll, ConnOutputType.Anchor);
				uint tNumber = 1;
				foreach (var bltRes in boltResults1)
				{
					//Create Plate Shape Picture

					var plate = model.Editor.ConnectionModel.AllPlates[bltRes.Key];
					// The random hash, cast to uint, keeps PNG names from different calls apart.
					// tNumber then tells the plates of this call apart.
					uint uid = (uint)Guid.NewGuid().GetHashCode();
					Scene2D scene2D = new Scene2D();
					// Draws the plate outline into a fresh scene, which is then rasterised to a
					// 100 by 100 pixel PNG.
					ConnItemReportModel.DrawPlateShape(scene2D, plate, model.Editor.ConnectionModel,
						false, model.Editor.Owner.UnitsProvider, true, false, true);

					// Example: uid 123 and tNumber 2 give "picPlateBLT1232.png" in
					// model.OutputDir. Because the two numbers are joined without a separator,
					// different pairs can produce the same text.
					var p1 = Path.Combine(model.OutputDir, "picPlateBLT" + uid.ToString() + tNumber.ToString() + ".png");

					const double sceneSizePx = 100;
					const int inset = 20;

					ConnReportHelper.CreatePNGFileFromScene2D(scene2D, sceneSizePx, sceneSizePx, p1);

					// The img tag uses the full path p1, not only the file name.
					var scenePlate = "<img src=\"" + p1 + "\" " + "alt=\"\" />\r\n";

					// Only the first row of each plate group carries the picture cell; the flag is
					// reset for each plate.
					bool showPlate = true;
					int tPos = 1;
					var count = bltRes.Value.Count;
					foreach (var bolt in bltRes.Value)
					{
						// The picture height plus the inset is shared among the rows so the group
						// is at least as tall as the image. For example, 4 rows give (100+20)/4 =
						// 30px each, and 7 rows give 120/7 = 17.14, truncated to 17px.
						var insetPixels = $"style=\"min-height: {(int)((sceneSizePx + inset) / count)}px\" ";


						// tPos restarts at 1 for each plate, so only the first ten rows of a plate
						// get page-break-after: avoid; from the eleventh row on, a page break is
						// allowed.
						if (tPos < 11)
						{
							insetPixels =
								$"style=\" page-break-after: avoid; min-height: {(int)((sceneSizePx + inset) / count)}px\" ";
						}

						if (showPlate)
						{
							// The shape cell gets rowspan equal to the group's row count, so the
							// rows that follow omit it and still line up under the header.
							List<Tuple<string, string>> rData = new List<Tuple<string, string>>(14)
							{
								new Tuple<string, string>(scenePlate, "rowspan=\"" + bltRes.Value.Count + "\""),
								new Tuple<string, string>(
									(string)specialCharactersConv.Convert(bolt.Name, typeof(string), null, model.RequiredCulture),
									string.Empty),
								new Tuple<string, string>(
									(string)specialCharactersConv.Convert(bolt.BoltAssemblyName, typeof(string), null,
										model.RequiredCulture),
									string.Empty),
								new Tuple<string, string>(
									(string)specialCharactersConv.Convert(bolt.LoadCase, typeof(string), null, model.RequiredCulture),
									string.Empty),
								new Tuple<string, string>(
									(string)forceConv.Convert(bolt.BoltTensionForce, typeof(string), null, model.RequiredCulture),
									"class=\"right\" ")
							};
							// The shear cell stays empty when there are no shear forces, and only
							// the first value is shown.
							if (bolt.BoltShearForces == null || !bolt.BoltShearForces.Any())
							{
								// The empty cell keeps the column count equal to the header when
								// there is no shear value.
								rData.Add(new Tuple<string, string>(string.Empty, "class=\"right\" "));
							}
							if (bolt.BoltShearForces != null && bolt.BoltShearForces.Any())
							{
								rData.Add(new Tuple<string, string>(
									(string)forceConv.Convert(bolt.BoltShearForces.FirstOrDefault(), typeof(string), null,
										model.RequiredCulture),
									"class=\"right\" "));
							}
							rData.Add(new Tuple<string, string>(
								(string)bmConv.Convert(bolt.BoltMomentForce, typeof(string), null, model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)forceConv.Convert(bolt.CompressionResistance, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)forceConv.Convert(bolt.BoltShearResistanceAnchor, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)bmConv.Convert(bolt.MomentResistance, typeof(string), null, model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.UnityCheckCompression, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.UnityCheckShear, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.UnityCheckBending, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.InteractionTensionShear, typeof(string),
									null, model.RequiredCulture),
								"class=\"right\" "));
							// This must match the header test at the Detailing column, or the
							// Status cell would shift into the wrong column.
							if (model.Editor.GetDetailing())
							{
								rData.Add(new Tuple<string, string>(
									(string)check.Convert(bolt.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
							}

							rData.Add(new Tuple<string, string>(
								(string)csConv.Convert(bolt.CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));

							// insetPixels is passed as the row's attributes, carrying the
							// min-height and page-break style.
							ConnReportHelper.AppendTableLineWithAttributes(sb, rData.ToArray(), insetPixels);
							// Cleared after the first row so the remaining rows of this plate use
							// the branch without the picture cell.
							showPlate = false;
						}
						else
						{
							// Same cells as the first row minus the shape cell, which the rowspan
							// above covers; both branches must be changed together.
							List<Tuple<string, string>> rData = new List<Tuple<string, string>>(14)
							{
								new Tuple<string, string>(
									(string)specialCharactersConv.Convert(bolt.Name, typeof(string), null, model.RequiredCulture),
									string.Empty),
								new Tuple<string, string>(
									(string)specialCharactersConv.Convert(bolt.BoltAssemblyName, typeof(string), null,
										model.RequiredCulture),
									string.Empty),
								new Tuple<string, string>(
									(string)specialCharactersConv.Convert(bolt.LoadCase, typeof(string), null, model.RequiredCulture),
									string.Empty),
								new Tuple<string, string>(
									(string)forceConv.Convert(bolt.BoltTensionForce, typeof(string), null, model.RequiredCulture),
									"class=\"right\" ")
							};
							if (bolt.BoltShearForces == null || !bolt.BoltShearForces.Any())
							{
								rData.Add(new Tuple<string, string>(string.Empty, "class=\"right\" "));
							}
							if (bolt.BoltShearForces != null && bolt.BoltShearForces.Any())
							{
								rData.Add(new Tuple<string, string>(
									(string)forceConv.Convert(bolt.BoltShearForces.FirstOrDefault(), typeof(string), null,
										model.RequiredCulture),
									"class=\"right\" "));
							}
							rData.Add(new Tuple<string, string>(
								(string)bmConv.Convert(bolt.BoltMomentForce, typeof(string), null, model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)forceConv.Convert(bolt.CompressionResistance, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)forceConv.Convert(bolt.BoltShearResistanceAnchor, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)bmConv.Convert(bolt.MomentResistance, typeof(string), null, model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.UnityCheckCompression, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.UnityCheckShear, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.UnityCheckBending, typeof(string), null,
									model.RequiredCulture),
								"class=\"right\" "));
							rData.Add(new Tuple<string, string>(
								(string)new CheckValueConverter().Convert(bolt.InteractionTensionShear, typeof(string),
									null, model.RequiredCulture),
								"class=\"right\" "));
							if (model.Editor.GetDetailing())
							{
								rData.Add(new Tuple<string, string>(
									(string)check.Convert(bolt.Detailing, typeof(string), null, model.RequiredCulture), "class=\"right\" "));
							}
							rData.Add(new Tuple<string, string>(
								(string)csConv.Convert(bolt.CheckStatus, typeof(string), null, model.RequiredCulture), string.Empty));

							ConnReportHelper.AppendTableLineWithAttributes(sb, rData.ToArray(), insetPixels);
						}
						tPos++;

					}
					tNumber++;
				}

				// Closes the table opened by the header line; it is written even if the grouped
				// results were empty.
				sb.AppendLine("</table>");

				if (model.Setup.Explanation)
				{
					// Type 0 writes the explanation inline as a borderless table after this
					// section.
					if (model.Setup.ExplanationTableType == 0)
					{
						string chapterId = "ChapterHeader" + Guid.NewGuid().ToString();
						sb.Append(
							ProtocolHelpersCs.WriteChapterHeader(4, res.GetString("Explanation", model.RequiredCulture), chapterId,
								false, false, model.RequiredCulture));
						sb.AppendLine("<table class=\"nogrid\">");
						ConnReportHelper.AppendTableLine(sb,
							new object[]
							{
								ProtocolHelpersCs.WriteSubscriptValue("C", "f"),
								res.GetString("CISC_AnchorGapBoltCompressiveForce", model.RequiredCulture)
							});
						ConnReportHelper.AppendTableLine(sb,
							new object[]
							{
								ProtocolHelpersCs.WriteSubscriptValue("V", "f"),
								res.GetString("BoltShearForce", model.RequiredCulture)
							});
						ConnReportHelper.AppendTableLine(sb,
							new object[] { "M", res.GetString("CISC_AnchorGapBendingMoment", model.RequiredCulture) });
						ConnReportHelper.AppendTableLine(sb,
							new object[]
							{
								ProtocolHelpersCs.WriteSubscriptValue("C", "r"),
								res.GetString("CISC_AnchorGapCompressiveResistance", model.RequiredCulture)
							});
						ConnReportHelper.AppendTableLine(sb,
							new object[]
							{
								ProtocolHelpersCs.WriteSubscriptValue("V", "r"),
								res.GetString("CISC_AnchorGapShearResistance", model.RequiredCulture)
							});
						ConnReportHelper.AppendTableLine(sb,
							new object[]
							{
								ProtocolHelpersCs.WriteSubscriptValue("M", "r"),
								res.GetString("CISC_AnchorGapMomentResistance", model.RequiredCulture)
							});
						ConnReportHelper.AppendTableLine(sb,
							new object[]
							{
								ProtocolHelpersCs.WriteSubscriptValue("Ut", "b"),
								res.GetString("CISC_AnchorGapUtilizationBending", model.RequiredCulture)
							});
						ConnReportHelper.AppendTableLine(sb,
							new object[]
							{
								ProtocolHelpersCs.WriteSubscriptValue("Ut", "cb"),
								res.GetString("CISC_AnchorGapUtilizationCompressionBending", model.RequiredCulture)
							});
						sb.AppendLine("</table>");
					}

					// Type 1 only records the keys; the Contains checks stop a symbol that is
					// already listed by another section from appearing twice.
					if (model.Setup.ExplanationTableType == 1)
					{
						if (!explanationTable.Contains(ExplanationTableItem.Cf))
							explanationTable.Add(ExplanationTableItem.Cf);

						if (!explanationTable.Contains(ExplanationTableItem.Vf))
							explanationTable.Add(ExplanationTableItem.Vf);

						if (!explanationTable.Contains(ExplanationTableItem.M))
							explanationTable.Add(ExplanationTableItem.M);

						if (!explanationTable.Contains(ExplanationTableItem.Cr))
							explanationTable.Add(ExplanationTableItem.Cr);

						if (!explanationTable.Contains(ExplanationTableItem.Vr))
							explanationTable.Add(ExplanationTableItem.Vr);

						if (!explanationTable.Contains(ExplanationTableItem.Mr))
							explanationTable.Add(ExplanationTableItem.Mr);

						if (!explanationTable.Contains(ExplanationTableItem.Utb))
							explanationTable.Add(ExplanationTableItem.Utb);

						if (!explanationTable.Contains(ExplanationTableItem.Utcb))
							explanationTable.Add(ExplanationTableItem.Utcb);
					}
				}

				// With Extreme, only the single extreme anchor-compression result gets formulas.
				// With All, every entry of the given anchor-compression results is used.
				if (model.Setup.Formulas == ReportSetupData.eFormulas.Extreme ||
					model.Setup.Formulas == ReportSetupData.eFormulas.All)
				{
					// For "All", the formula list is the boltResults passed in, not the grouped
					// results used for the table rows.
					IList<BoltCheckResData> formulaResults = boltList;

					if (model.Setup.Formulas == ReportSetupData.eFormulas.Extreme)
					{
						// "Extreme" replaces the list with one element, the model's extreme
						// anchor-compression result.
						formulaResults = new BoltCheckResData[] { model.ExtremeResultAnchorCompression };
					}
					foreach (var bres in formulaResults)
					{
						// Each detail chapter gets a random id so repeated names do not produce
						// duplicate anchors.
						var id = "ResTable_BoltsDetail_" + Guid.NewGuid().GetHashCode().ToString();
						var capt = string.Format(res.GetString("DetailResultFor", model.RequiredCulture), bres.Name);
						sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, capt, id, false, false, model.RequiredCulture));
						// Form is appended as it is, so it must already be valid HTML.
						sb.Append(bres.Form);
					}
				}
			}
		}

		/// <summary>
		/// Appends the code-settings table with the columns Item, Value, Unit and Reference. Values
		/// are read from the LibData of the connection's code setup through the item that the
		/// factory builds from the container.
		/// </summary>
		public void AddCodeSetup(StringBuilder sb, ConnReportModel model, IUnityContainer container)
		{
			CoeffConverter coeffConv = new CoeffConverter();
			// The coefficient converter's unit text is shared by every numeric row. Rows that show
			// text or yes/no values pass an empty unit instead.
			string unit = ((string)coeffConv.Convert(1.0, typeof(string), "signOnly", model.RequiredCulture)).ToString();
			BooleanToYesNoStringConverter yesNoConv = new BooleanToYesNoStringConverter();


			ResourceManager res = Properties.Resources.ResourceManager;
			ConnReportHelper.AppendHeaderTableLine(1, sb, res.GetString("CodeSettings", model.RequiredCulture),
				model.RequiredCulture, res.GetString("Item", model.RequiredCulture),
				res.GetString("Value", model.RequiredCulture), res.GetString("Unit", model.RequiredCulture),
				res.GetString("Reference", model.RequiredCulture));

			// The factory resolves the code setup item for the stored TypeId; the container is
			// passed through for that lookup.
			CodeSetupItem csItem = new CodeSetupFactory(container).CreateType(model.Data.MainData.CodeSetup.TypeId);

			// Only a Canadian setup item adds rows. For any other type, the table holds just its
			// header and is closed below.
			if (csItem is CodeSetupItemCanada)
			{
				var csItemCanada = csItem as CodeSetupItemCanada;

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("Structural_Fi", model.RequiredCulture),
						coeffConv.Convert(csItemCanada.Structural_Fi(model.Data.MainData.CodeSetup.LibData), typeof(string),
							null, model.RequiredCulture),
						unit, ""
					});

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("Bolt_Fib", model.RequiredCulture),
						coeffConv.Convert(csItemCanada.Bolt_Fib(model.Data.MainData.CodeSetup.LibData), typeof(string), null,
							model.RequiredCulture),
						unit, ""
					});

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("Weld_Fiw", model.RequiredCulture),
						coeffConv.Convert(csItemCanada.Weld_Fiw(model.Data.MainData.CodeSetup.LibData), typeof(string), null,
							model.RequiredCulture),
						unit, ""
					});

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("FrictionCoefficientPbolt", model.RequiredCulture),
						coeffConv.Convert(csItemCanada.FrictionCoefficientPbolt(model.Data.MainData.CodeSetup.LibData),
							typeof(string), null, model.RequiredCulture),
						unit, ""
					});

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("PlasticStrain", model.RequiredCulture),
						coeffConv.Convert(csItemCanada.PlasticStrain(model.Data.MainData.CodeSetup.LibData), typeof(string),
							null, model.RequiredCulture),
						unit, ""
					});

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("WeldStressEvaluation", model.RequiredCulture),
						csItemCanada.WeldStressEvaluation(model.Data.MainData.CodeSetup.LibData),
						"", ""
					});

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("CheckDetailing", model.RequiredCulture),
						yesNoConv.Convert(csItemCanada.CheckDetailing(model.Data.MainData.CodeSetup.LibData), typeof(string),
							null, model.RequiredCulture),
						"", ""
					});

				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("DistanceDiameterBetween", model.RequiredCulture),
						coeffConv.Convert(csItemCanada.DistanceDiameterBetween(model.Data.MainData.CodeSetup.LibData),
							typeof(string), null, model.RequiredCulture),
						unit, ""
					});
				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("DistanceDiameterEdge", model.RequiredCulture),
						coeffConv.Convert(csItemCanada.DistanceDiameterEdge(model.Data.MainData.CodeSetup.LibData), typeof(string),
							null, model.RequiredCulture),
						unit, ""
					});

				// This is the only row with a Reference entry; all the others leave that column
				// empty.
				ConnReportHelper.AppendTableLine(sb,
					new object[]
					{
						res.GetString("BaseMetalCapacityCodeSet", model.RequiredCulture),
						yesNoConv.Convert(csItemCanada.BaseMetalCapacity(model.Data.MainData.CodeSetup.LibData), typeof(string),
							null, model.RequiredCulture),
						"", "S16-14 - 13.13.2.2"
					});
			}
			// Runs on both paths, so the table opened by the header is always closed.
			sb.AppendLine("</table>");
		}

		/// <summary>
		/// Writes the total-capacity chapter: a table of load case against applied load percentage,
		/// then one picture and caption for each result. With no results, nothing is appended.
		/// </summary>
		private static void AddResTableTotalCapacity(StringBuilder sb, ConnItemReportModel model)
		{
			IList<AnalysisCheckResData> cotalCapacity = model.TotalCapacity;
			if (cotalCapacity.Any())
			{
				ResourceManager res = Properties.Resources.ResourceManager;
				var tblID = "ResTable_TotalCapacity_" + Guid.NewGuid().ToString();
				var capt = res.GetString("AnalysisType_TotalCapacity", model.RequiredCulture);

				sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, capt, tblID, false, false, model.RequiredCulture));

				// Rows are bound to the model's result objects through the column definitions
				// below, with alternating row shading.
				var table = ProtocolHelpersCs.WriteSimpleTable(
					new SimpleTable(cotalCapacity, GetTotalCapacityResultsTableColDef(model.RequiredCulture))
					{ UseAlternatingRowBackground = true },
					model.RequiredCulture).ToHtmlString();

				sb.Append(table);

				int i = 1;
				foreach (var stiffData in model.TotalCapacity)
				{
					string fn = Path.Combine(model.OutputDir, tblID + i.ToString() + ".png");
					// Dispatcher.Invoke is synchronous, so the canvas image is written on the UI
					// thread before the loop goes on to the next result. The file name is tblID
					// plus a 1-based index, for example "ResTable_TotalCapacity_<guid>1.png".
					Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
						new Action(() => WriteCanvasImage(stiffData, fn, ConnOutputType.Empiric)));

					// Only the file name is linked here, so the image is found relative to the
					// HTML file in OutputDir.
					sb.Append("<img src=\"" + Path.GetFileName(fn) + "\" " + "alt=\"\" />\r\n");

					// The format string comes from Properties.Resources directly, so it uses the
					// resource culture rather than model.RequiredCulture; the load case name is
					// appended after a comma.
					sb.AppendFormat(
						"<br /><span>{0}</span> <br/>",
						string.Format(Properties.Resources.AnalysisType_TotalCapacity, capt) + ", " +
						stiffData.LoadCase
						);
					++i;
				}
			}
		}

		/// <summary>
		/// Defines two columns bound by property name: LoadCase, escaped by the special-characters
		/// converter, and AppliedLoadPercentage, formatted as a check value and headed
		/// "Resistance". The property names must match the members of AnalysisCheckResData.
		/// </summary>
		private static IEnumerable<TableColumnDefinition> GetTotalCapacityResultsTableColDef(CultureInfo cultureInfo)
		{
			ResourceManager res = Properties.Resources.ResourceManager;

			SpecialCharactersConverter specialCharactersConv = new SpecialCharactersConverter();

			var checkValueConverter = new CheckValueConverter();

			var list = new List<TableColumnDefinition>();
			list.Add(new TableColumnDefinition("LoadCase", res.GetString("Loads", cultureInfo), specialCharactersConv));

			list.Add(new TableColumnDefinition("AppliedLoadPercentage", res.GetString("Resistance", cultureInfo), checkValueConverter));
			return list;
		}

		#endregion
	}
}

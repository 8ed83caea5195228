/*
 * Draws a graph of tendon stress along the tendon's length, showing the short-term losses for one
 * tendon, and stacks it into a caller's scene. Present2D passes the presenter's properties to the
 * static Present2DReport. Present2DReport has FillGraph fill a multi-function graph on one stress
 * axis, renders the graph into its own sub-scene, and inserts that sub-scene into the target
 * scene. FillGraph walks the loss entries in list order. For each entry it adds a point to the
 * transfer-stress curve, to the dashed short-loss curve and, when enabled, to the long-term-loss
 * curve. LabelPoint decides which positions carry value labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common.UnitConverters;
using GALVENO.Graph2D;
using GALVENO.Results;
using CI.SceneDrw2D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Settings;

namespace GALVENO.UI.Services.Prestress {
	internal class TendonLossesPresenter {
		public TendonLossesPresenter() { }

		/// <summary>
		/// Runtime type checks on this tendon choose the transfer-curve name, which SigmaLTL source
		/// is used, and whether the bonded-tendon position ranges are built.
		/// </summary>
		public ITendon Tendon { get; set; }

	    /// <summary>
	    /// Read in list order as points along the tendon. For a bonded tendon whose end point is
	    /// found, the list must not be empty, because its last entry is indexed.
	    /// </summary>
	    public IList<IShortTermLosses> ListShortTermLosses { get; set; }
	    /// <summary>
	    /// Positions whose values get labels. Null means every point is labelled unless the
	    /// depiction is None.
	    /// </summary>
	    public IList<double> ListLabel { get; set; }

		public ITendonResultSetting Setting {
			get;
			set;
		}

		public ITendonResult TendonResult {
			get;
			set;
		}

		/// <summary>
		/// The properties above must be set first, because they are forwarded unchanged and
		/// dereferenced during filling.
		/// </summary>
		public void Present2D(Scene2D scene, double height, double width, ResultPresentationSettings presentationSetting) {
			Present2DReport( scene, height, width, this.Setting, this.ListShortTermLosses, this.ListLabel, presentationSetting, this.Tendon, this.TendonResult);
		}

		public static void Present2DReport( Scene2D scene, double height, double width, ITendonResultSetting setting,
			  IList<IShortTermLosses> listShortTermLosses, IList<double> listLabel,
			  ResultPresentationSettings presentationSetting, ITendon tendon, ITendonResult tendonResult) {
			// The height and width given here size the graph that is drawn into sceneGraph1.
			GraphPresenter10000 graphPresenter = new GraphPresenter10000(height, width);
			GraphPresenter10000.MultipleDataGraph2D dataGraph2D = new GraphPresenter10000.MultipleDataGraph2D();

			FillGraph(dataGraph2D, setting, listShortTermLosses, listLabel, presentationSetting, tendon, tendonResult);

			Scene2D sceneGraph1 = new Scene2D();
			graphPresenter.Prezent(dataGraph2D, sceneGraph1);

			var list = new List<Scene2D> { sceneGraph1 };

			var sceneText = new Scene2D();
			var title = string.Format("{0} - {1}", tendon.Name, Properties.Resources.ShortTermLosses);
			sceneText.AddText(title, -0.004, new Point(), 0, Scene2D.TextAlign.LeftTop);

			// Only the graph sub-scene is stacked, vertically at the origin with scale 1.
			scene.AddBlockInsertStack(list, 0, new Point(), 1, Scene2D.BlockInsertStack.Orientation.Vertical);
		}

		private static void FillGraph(GraphPresenter10000.MultipleDataGraph2D dataGraph2D, ITendonResultSetting setting,
			 IList<IShortTermLosses> listShortTermLosses, IList<double> listLabel, ResultPresentationSettings presentationSetting, ITendon tendon, ITendonResult tendonResult) {
			bool isInDevice = presentationSetting.TxtSizeByDevice;
			double cnst = isInDevice ? -1000 : -100000;

			dataGraph2D.Settings.SizeTextFunction = TendonDesignerPresentationSettings.GetTextHeight(presentationSetting.TxtHeightGraphValues, isInDevice) * cnst;
			dataGraph2D.Settings.SizeTextLeftAxe = TendonDesignerPresentationSettings.GetTextHeight(presentationSetting.TxtHeightAxis, isInDevice) * cnst;
			dataGraph2D.Settings.SizeTextStaniceni = TendonDesignerPresentationSettings.GetTextHeight(presentationSetting.TxtHeightAxis, isInDevice) * cnst;
			dataGraph2D.Settings.AngleTextFunction = presentationSetting.TxtRotationGraphValue;
			dataGraph2D.Settings.Name = string.Empty;
			dataGraph2D.Settings.Extrem = ResultsExtreme.Normal;
			dataGraph2D.Settings.Hatch = false;
			// Section depiction hatches all positions and stations only important ones. Any other
			// depiction hatches important positions and makes stationing editable.
			dataGraph2D.Settings.TypeHatch = (presentationSetting.ValuesDepiction == TextDepiction.Section) ? TypeHatch.All : TypeHatch.Important;
			dataGraph2D.Settings.TypeStationing = (presentationSetting.ValuesDepiction == TextDepiction.Section) ? TypeStationing.Important : TypeStationing.Editable;

			dataGraph2D.Settings.ExLeftAxe = true;
			dataGraph2D.Settings.ExLegend = presentationSetting.DisplayLegend;
			dataGraph2D.Settings.TypeOfLegend = LegendType.DisplaySmartGraph;
			dataGraph2D.Settings.DescribePositiveMinimum = true;
			dataGraph2D.Settings.DescribeNegativeMaximum = true;
			dataGraph2D.Settings.AllValuesInImportantPosition = true;

			SingleDataGraph2D10000 singleData = new SingleDataGraph2D10000();
			// Absolute keeps Absolute. Relative and any other setting both fall back to a relative
			// zero level at 0.
			if(setting.ZeroLevel == GraphZeroLevel.Absolute) {
				singleData.Graph2DAxeSettings.ZeroLevelX = ZeroLevel.Absolute;
				singleData.Graph2DAxeSettings.ZeroLevelXValue = 0;
			} else if(setting.ZeroLevel == GraphZeroLevel.Relative) {
				singleData.Graph2DAxeSettings.ZeroLevelX = ZeroLevel.Relative;
				singleData.Graph2DAxeSettings.ZeroLevelXValue = 0;
			} else {
				singleData.Graph2DAxeSettings.ZeroLevelX = ZeroLevel.Relative;
				singleData.Graph2DAxeSettings.ZeroLevelXValue = 0;
			}


			singleData.Graph2DAxeSettings.Name = string.Empty;
			singleData.Graph2DAxeSettings.Unit = new StressConverter();
			dataGraph2D.Axe.Add(singleData);

			FunctionGraph2D graph1 = new FunctionGraph2D();
			// Pretensioned tendons name the curve as stress after releasing. All other tendons
			// name it as stress after anchoring.
			if (tendon is IPretensionedTendon) {
				graph1.Name = Properties.Resources.StressAfterReleasing;
			} else {
				graph1.Name = Properties.Resources.StressAfterAnchoring;
			}
			graph1.Pen = new Scene2D.Pen(Colors.Red, -0.0004);
			graph1.Fill = true;
			graph1.FillBrush = new Scene2D.Brush(Colors.LightGray);


			List<FunctionGraph2D> listGraphShortLosses = new List<FunctionGraph2D>();
			// Two dashed short-loss curves are prepared and only the first appears in the legend.
			// Points always go to the curve at fceShortIndex, which stays 0 here.
			for(int i = 0; i < 2; i++) {
				var lines = new FunctionGraph2D();
				lines.Name = Properties.Resources.StressAfterShortLosses;
				lines.Pen = new Scene2D.Pen(Colors.Black, -0.0002);
				lines.Pen.Dash(-0.002);
				lines.Fill = true;
				lines.FillBrush = new Scene2D.Brush(Colors.LightCyan);
				lines.DisplayInLegend = (i == 0);

				listGraphShortLosses.Add(lines);
			}

			int count = listShortTermLosses.Count;
			int fceShortIndex = 0;

			TextDepiction label = presentationSetting.ValuesDepiction;

			bool displayLTL = false;
			var ltlGraph = new FunctionGraph2D();

			var test = new List<Tuple<double, double>>();

			// The LTL curve is drawn only when it is requested, at least one entry has the
			// matching loss type, and no entry has a NaN SigmaLTL.
			if(setting.DisplayLTL) {
				if(tendon is IPretensionedTendon) {
					// the losses must be calculated in the result
					displayLTL = listShortTermLosses.Any(s => s is ShortTermLossesPreten) && !listShortTermLosses.Any(s => double.IsNaN((s as ShortTermLossesPreten).SigmaLTL));
					ltlGraph.Name = Properties.Resources.StressAfterLTL;
				} else {
					// the losses must be calculated in the result
					displayLTL = listShortTermLosses.Any(s => s is ShortTermLossesPostten) && !listShortTermLosses.Any(s => double.IsNaN((s as ShortTermLossesPostten).SigmaLTL));
					ltlGraph.Name = Properties.Resources.StressAfterLTL;
				}

			}

			// For bonded tendons, 'test' collects position ranges stored as tuples. The begin
			// point pairs with 0 and the end point pairs with the last loss position. Inside these
			// ranges the post-tensioned sequential loss is scaled linearly.
			if(tendon is IBondedTendon) {
				double posBegin;
				if(tendonResult.GetCharacteristicPointValue(CharacteristicPoint.Begin, out posBegin)) {
					test.Add(Tuple.Create(posBegin, 0d));
				}
				double posEnd;
				if(tendonResult.GetCharacteristicPointValue(CharacteristicPoint.End, out posEnd)) {
					test.Add(Tuple.Create(posEnd, listShortTermLosses[listShortTermLosses.Count - 1].Point.Position));
				}

				// The anchor-order fixes run only when both characteristic points were found.
				// Subadherence with the end before the begin widens the second range to start at
				// posBegin. Overadherence with the begin after the end moves the first range to
				// posEnd.
				if(test.Count > 1) {
					if(((ITendonCalculationData)tendon).Indication == TendonIndication.Subadherence) {

						// must check if pap point is border anchor (begin should be greater than end
						if(posEnd < posBegin) {
							test[1] = Tuple.Create(posBegin, (double)listShortTermLosses[listShortTermLosses.Count - 1].Point.Position);
						}
					} else if(((ITendonCalculationData)tendon).Indication == TendonIndication.Overadherence) {
						if(posBegin > posEnd) {
							test[0] = Tuple.Create(posEnd, 0d);
						}
					}
				}
			}


			ltlGraph.Pen = new Scene2D.Pen(Colors.DarkBlue, -0.0004);
			ltlGraph.Fill = false; ;
			ltlGraph.FillBrush = new Scene2D.Brush(Colors.LightGray);

			for(int i = 0; i < count; i++) {
				IPointGraph2D graphGroups2D;
				IShortTermLosses ztraty = listShortTermLosses[i];

				#region Graf napínací síly

				IPointGraph2D graph2D = new PointGraph2D();
				bool isLabel = LabelPoint(label, ztraty.Point.Position, listLabel);
				// With any depiction other than None, the first and last points are always
				// labelled.
				if(label != TextDepiction.None) {
					if(i == 0 || (i == count - 1)) {
						isLabel = true;
					}
				}
				bool isLabelForce = isLabel;
				if(isLabel) {
					// Every labelled position is also registered as an important position of the
					// graph.
					dataGraph2D.Settings.ImportantPosition.Add(ztraty.Point.Position);
				}

				double ztrataSekv = 0;
				var ztratyPost = ztraty as ShortTermLossesPostten;
				if(ztratyPost != null) {
					ztrataSekv = ztratyPost.Sequential;

					bool areParValuesFromSubadh = false;
					// The factor is the distance from Item1 divided by the range length. Example
					// with test = [(2,0),(8,20)]: position 1 gives |1-2|/2 = 0.5, and position 14
					// gives 6/12 = 0.5. Position 2 or 8 gives 0, and positions 0 and 20 give 1.
					foreach(Tuple<double, double> double2 in test) {
						double pos = ztraty.Point.Position;
						if(pos.IsGreaterOrEqual(double2.Item1, 1E-10) && pos.IsLesserOrEqual(double2.Item2, 1e-10)) {
							double prekryt = Math.Abs((pos - double2.Item1) / (double2.Item1 - double2.Item2));
							ztrataSekv *= prekryt;
							areParValuesFromSubadh = true;
							break;
						}
						if(pos.IsGreaterOrEqual(double2.Item2, 1E-10) && pos.IsLesserOrEqual(double2.Item1, 1e-10)) {
							double prekryt = Math.Abs((pos - double2.Item1) / (double2.Item2 - double2.Item1));
							ztrataSekv *= prekryt;
							areParValuesFromSubadh = true;
							break;
						}
					}
					// When ranges exist but the position lies in none of them, the sequential loss
					// is dropped entirely.
					if(!areParValuesFromSubadh && test.Any()) {
						ztrataSekv = 0;
					}
				} else {
					var ztratyPre = ztraty as ShortTermLossesPreten;
					// Pretensioned entries use the elastic loss in place of the sequential one,
					// without any range scaling.
					if(ztratyPre != null) ztrataSekv = ztratyPre.Elastic;
				}
				// A NaN loss counts as 0. Otherwise the sign is flipped, so the loss is subtracted
				// when added to the stress below.
				ztrataSekv = double.IsNaN(ztrataSekv) ? 0.0 : -ztrataSekv;

				// The sequential or elastic part is kept only where the anchorage set is below
				// zero by more than 1e-10.
				if(!ztraty.AnchorageSet.IsLesser(0, 1e-10)) {
					ztrataSekv = 0;
				}

				// On the transfer curve the label is kept only where there is a nonzero sequential
				// part or a negative anchorage set, so the two curves show different values there.
				isLabelForce = isLabelForce && (!ztrataSekv.IsZero(1e-9) || ztraty.AnchorageSet.IsLesser(0, 1e-10));
				graph2D.Set(ztraty.Point.Position, ztraty.SigmaTransfer, 1, isLabelForce);
				graph2D.Align = Scene2D.TextAlign.CenterBottom;
				graph1.Points.Add(graph2D);

				graphGroups2D = new PointGraph2D();
				// Short-loss stress is SigmaTransfer minus AnchorageSet plus the negated loss.
				// Example: 1400 - 50 + (-30) = 1320.
				graphGroups2D.Set(ztraty.Point.Position, ztraty.SigmaTransfer - ztraty.AnchorageSet + ztrataSekv, 1, isLabel);
				graphGroups2D.Align = Scene2D.TextAlign.LeftCenter;
				listGraphShortLosses[fceShortIndex].Points.Add(graphGroups2D);

				// This branch handles a short-loss curve that receives its first point after index
				// 0. It computes the previous entry's point the same way and inserts it at the
				// front, so the curve starts one position earlier.
				if(i > 0 && listGraphShortLosses[fceShortIndex].Points.Count == 1) {
					double ztrataSekvLast = 0;
					var ztratyLast = listShortTermLosses[i - 1] as ShortTermLossesPostten;

					if(ztratyLast != null) {
						ztrataSekvLast = ztratyLast.Sequential;

						bool areParValuesFromSubadh = false;
						foreach(Tuple<double, double> double2 in test) {
							double lastPosition = listShortTermLosses[i - 1].Point.Position;
							if(lastPosition.IsGreaterOrEqual(double2.Item1, 1E-10) && lastPosition.IsLesserOrEqual(double2.Item2, 1e-10)) {
								double prekryt = Math.Abs((lastPosition - double2.Item1) / (double2.Item1 - double2.Item2));
								ztrataSekvLast *= prekryt;
								areParValuesFromSubadh = true;
								break;
							}
							if(lastPosition.IsGreaterOrEqual(double2.Item2, 1E-10) && lastPosition.IsLesserOrEqual(double2.Item1, 1e-10)) {
								double prekryt = Math.Abs((lastPosition - double2.Item1) / (double2.Item2 - double2.Item1));
								ztrataSekvLast *= prekryt;
								areParValuesFromSubadh = true;
								break;
							}
						}
						if(!areParValuesFromSubadh && test.Any()) {
							ztrataSekvLast = 0;
						}
					} else {
						var ztratyLastPre = listShortTermLosses[i - 1] as ShortTermLossesPreten;
						if(ztratyLastPre != null) ztrataSekvLast = ztratyLastPre.Elastic;
					}
					ztrataSekvLast = double.IsNaN(ztrataSekvLast) ? 0.0 : -ztrataSekvLast;

					if(!listShortTermLosses[i - 1].AnchorageSet.IsLesser(0, 1e-10)) {
						ztrataSekvLast = 0;
					}

					graphGroups2D = new PointGraph2D();
					isLabel = LabelPoint(label, listShortTermLosses[i - 1].Point.Position, listLabel);
					graphGroups2D.Set(listShortTermLosses[i - 1].Point.Position, listShortTermLosses[i - 1].SigmaTransfer - listShortTermLosses[i - 1].AnchorageSet + ztrataSekvLast, 1, isLabel);
					graphGroups2D.Align = Scene2D.TextAlign.LeftCenter;
					listGraphShortLosses[fceShortIndex].Points.Insert(0, graphGroups2D);
				}

				#endregion

				#region Graf LTL

				if(displayLTL) {
					graphGroups2D = new PointGraph2D();
					// Get LTL only for locations
					double ltl = ztraty is ShortTermLossesPostten ? (ztraty as ShortTermLossesPostten).SigmaLTL : double.NaN;
					ltl = ztraty is ShortTermLossesPreten ? (ztraty as ShortTermLossesPreten).SigmaLTL : ltl;
					// This reuses isLabel from the force section, so LTL labels follow the
					// short-loss labelling of the same position.
					graphGroups2D.Set(ztraty.Point.Position, ltl , 1, isLabel);
					graphGroups2D.Align = Scene2D.TextAlign.CenterBottom;
					ltlGraph.Points.Add(graphGroups2D);
				}

				#endregion
			}

			// Function keys are consecutive integers and give the drawing order. Short-loss curves
			// that received points come first, then the transfer curve, then the LTL curve last.
			for(int i = 0; i < listGraphShortLosses.Count; i++) {
				if(listGraphShortLosses[i].Points.Any()) {
					singleData.Function.Add(i, listGraphShortLosses[i]);
				}
			}
			singleData.Function.Add(singleData.Function.Count, graph1);

			if(displayLTL) {
				singleData.Function.Add(singleData.Function.Count, ltlGraph);
			}
		}

		/// <summary>
		/// With depiction None, nothing is labelled. With a label list, a position matches when any
		/// entry is within 1e-05 of dx. With a null list, every position matches.
		/// </summary>
		private static bool LabelPoint(TextDepiction label, double dx, IList<double> listLabel) {
			if(label == TextDepiction.None) {
				return false;
			}

			if(listLabel != null) {
				return listLabel.Any(l => l.IsEqual(dx, 1e-05));
			}

			return true;
		}
	}
}

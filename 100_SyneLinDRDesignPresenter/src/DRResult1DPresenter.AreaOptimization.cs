/*
 * Draws area-optimization results for 1D reinforcement into a 2D scene in two stages. First, rebar
 * result vectors become diagram lines, and when labelFirst is set they get an
 * optimal-reinforcement label and explanation. Then, when any reinforcement is shear
 * reinforcement, each shear zone is drawn with its own label. Both stages can write the legend
 * scene and the explanation passed by reference, so when shear zones exist the later stage
 * replaces what the rebar stage wrote. A nested key type and comparer match isobands by band and
 * by thickness within a tolerance.
 */
using AnalysisModel;
using AnalysisModel.Results;
using AnalysisModel.SupportingClasses;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry2D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.Presentation2D;
using CI.Presentation2D.Clipper.Wrapper;
using CI.Presentation2D.Mesh;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using CI.ServiceTypes;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Messages;
using SyneLin.DRDesign.Results1D;
using SyneLin.DRDesign.Strategy;
using SyneLin.DRDesignCalculator.Mm;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Utils;
using SyneLin.DRDesignCalculator.Wrapper.AreaOpti;
using SyneLin.DRDesignPresenter.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult1DPresenter
	{

		public static void DrawDesignAreaOptimization(Scene2D scene, IDRModel2D model, IList<IReinforcement2D> reinforcements, DRDResultAreaOptimization result, 
			Matrix matrix, bool labelFirst, IDictionary<int, Tuple<int, IReinforcement2D>> currentNoOfLayersAndReinfBySubInx,
			double scale, bool dimensionLines, int subGroupInx,
			ref Scene2D sceneLegend, ref string explanationDetailed)
		{
			// This guard returns before either ref argument is written, so on null or empty input
			// the caller keeps its previous legend and explanation.
			if (scene == null || model == null || reinforcements == null || reinforcements.Count == 0 || result == null)
			{
				return;
			}

			var valueFormatting = ResultValueConverter.ValueConverter;
			GetScenePallete();
			var normalStringFont = new Scene2D.FontPattern(string.Empty, GetFontSize(), Scene2D.FontStyle.Bold, Colors.Black);
			var shearDiagramValueFormat = string.Format("{{0:{0}}} {1}", ResultValueConverter.DEFAULT_VALUE_FORMAT, Strings.KGPERM3);
			// With a standard dictionary, a subGroupInx missing from the map throws here rather
			// than falling back to a default layer count.
			var noOfLayers = Convert.ToInt32(currentNoOfLayersAndReinfBySubInx[subGroupInx].Item1);
			IList<Tuple<IBaseBar2D, ResultElement1D>> toLines =
					DRResultPresentUtils1D.Get1DResults2DVectorsRebarBars(reinforcements, result, noOfLayers, subGroupInx, out var generatedBaseBar2Ds);
			IDictionary<Scene2D, IList<IFemElement1D>> sceneToElement1Ds = null;
			if (toLines.Count > 0)
			{
				// Every result element is added to the list of the dictionary's first entry, so
				// this relies on that entry being the one added for scene on the next line.
				sceneToElement1Ds = GetDefaultEmptyDictonaryOfSceneToElement1Ds();
				AddGeneratedElement1DToSceneToElement1Ds(sceneToElement1Ds, scene, GetScenePallete()); // Used for '1D' diagram.
				foreach (var toLine in toLines)
				{
					sceneToElement1Ds.FirstOrDefault().Value.Add(toLine.Item2.Element);
				}

				var maximumValue = 0d;
				var minimumValue = 0d;
				// The negative and positive infinity bounds act as an open range, so no value is
				// filtered out of the diagram.
				DrawResults1DVectorsRebarBars(toLines, Result1DRebar2DResType.ReqSizeLayers, result, shearDiagramValueFormat, valueFormatting, double.NegativeInfinity, double.PositiveInfinity,
					scale, matrix, sceneToElement1Ds, (TenzorPallete)ColorPalletes.NfPallete, generatedBaseBar2Ds, out sceneLegend, ref maximumValue, ref minimumValue, true, 1, true);
				if (labelFirst)
				{
					var oneBar = toLines.FirstOrDefault();
					var reinf = reinforcements.FirstOrDefault();
					var opt = result.GetSizeAndSumLayersOptimized(reinf.IdaId, subGroupInx);
					if (opt != null)
					{
						int size = opt.Size;
						// The first result vector's value at index 0 is read as the number of
						// rebars per layer.
						double noOfRebarsPerLayer = oneBar.Item2.GetResultsVectors().FirstOrDefault().GetValue(0);
						// For example, 4 rebars per layer with an optimized size of 3 gives As =
						// 12.
						double As = noOfRebarsPerLayer * size;
						double noOfArms = reinf.NumberOfArms;
						// This is the cross-section area of one bar, d²·π/4; for d = 0.012 it is
						// about 1.131e-4.
						var A0 = (reinf.BarDiameter * reinf.BarDiameter) * (Math.PI / 4);
						string desc = string.Empty;
						double o = 0;
						RebarReinforcementDenseHelpers.GetShearReinforcementMessangeDescription(As, reinf.BarDiameter, reinf.BarRoundLayer, (int)noOfArms, noOfLayers, out var sumLayers, out desc, out o);
						// The helper's o output becomes the amount in the appended
						// optimal-reinforcement sentence, and the unit text comes from converting
						// 1.
						desc += string.Format(Strings.OPTIMAL_REINFORCEMENT_IN_ZONE_s, valueFormatting.Convert(o, typeof(double), "VALUE_FORMAT", null), valueFormatting.Convert(1d, typeof(string), "UNIT_FORMAT", null));
						var p = reinf.Centerline.StartPoint;
						var t0 = p.X;
						// The label sits above the centerline start by 1.2 bar diameters, so d =
						// 0.01 raises it by 0.012.
						var t1 = p.Y + (reinf.BarDiameter * 1.2);
						var lineOrientationStringPoint = new Point(t0, t1);

						var sceneCenterlineOrientationString = new Scene2D();
						var customLabelOrientationString = sceneCenterlineOrientationString.CreateCustomLabel(desc, -0.003, new Point(), 0, Scene2D.TextAlign.Middle | Scene2D.TextAlign.Bottom, normalStringFont, null);

						var center = "Center";
						// The label is built in its own scene and then placed into the main scene
						// as a group anchored at that point.
						var customGroupOrientationString = scene.CreateCustomGroup(sceneCenterlineOrientationString, 1, 0, lineOrientationStringPoint, center, null, "");
						var aRgs = result.GetSelectedResultElement1DWithOptimalReinforcement(reinf.IdaId);
						explanationDetailed = ShearReinfAreaOptimizationMessagePresenter.GetRebarAreaOptimizationMessage(aRgs, noOfRebarsPerLayer, currentNoOfLayersAndReinfBySubInx);
					}
				}
			}

			// This stage runs even when the rebar stage drew nothing.
			if (reinforcements.Any(r => r.IsShearReinforcement))
			{
				var shearZones = result.ShearZones;
				// Returning here on missing or empty zones leaves the rebar stage's legend and
				// explanation in place.
				if (shearZones == null || shearZones.Count() == 0)
				{
					return;
				}

				result.GetShearResultElementValuesForFirstShearReinf();
				string deffValue = string.Empty;
				double des = 0;
				// The maximum cost is computed once over all zones, so every zone is drawn against
				// the same value.
				double maxReinforcementCostForModel = AreaOptimizationPresenter.GetMaxReinforcementCostForModel(model, shearZones, scale);

				foreach (var shearZone in shearZones)
				{
					// When labelFirst is false, deffValue keeps its initial empty string for every
					// zone.
					if (labelFirst)
					{
						// Zones shorter than 1e-9 get the empty sentence instead of an amount
						// description.
						if (!MathUtils.IsZero(shearZone.ZoneLength, 1e-09))
						{
							// The label uses the zone's reinforcement with the highest LayerIndex.
							var ind = shearZone.CurrentReinforcementInZones.OrderByDescending(p => p.LayerIndex).FirstOrDefault();

							bool get = CurrentReinforcementHelper.TryGetCurrentAmountBodyAndNeedeLayers(shearZone.NeedeAmount, ind.BarDiameter, (int)ind.NumberOfArms, shearZone.ZoneSpacing,
								shearZone.ValueCalculationType, ind.ReinforcementType, out des, out deffValue);

							deffValue += string.Format(Strings.OPTIMAL_REINFORCEMENT_IN_ZONE_s, valueFormatting.Convert(shearZone.NeedeAmount, typeof(double), "VALUE_FORMAT", null), valueFormatting.Convert(1d, typeof(string), "UNIT_FORMAT", null));
						}
						else
						{
							deffValue = Strings.EMPTY_SENTENCE;
						}

					}
					// sceneLegend is overwritten for each zone, so the last zone's legend is the
					// one returned.
					shearZone.DrawShearResult(deffValue, normalStringFont, (TenzorPallete)ColorPalletes.NfPallete, scene, shearDiagramValueFormat,
						valueFormatting, scale, dimensionLines, maxReinforcementCostForModel, out sceneLegend);
				}

				if (labelFirst)
				{
					explanationDetailed = ShearReinfAreaOptimizationMessagePresenter.GetAreaOptimiationMessage(shearZones.ToList());
				}

			}
		}

		/// <summary>
		/// Pairs an isoband with a thickness so that grouping with IsobandLevelComparer treats
		/// near-equal thicknesses of the same band as one key.
		/// </summary>
		internal class BandLevelKey
		{
			private readonly Isoband isoband;
			private readonly double bandThickness;

			public BandLevelKey(Isoband isoband, double thickness)
			{
				this.isoband = isoband;
				bandThickness = thickness;
			}

			public Isoband Iband
			{
				get
				{
					return isoband;
				}
			}

			public double Thickness
			{
				get
				{
					return bandThickness;
				}
			}

			internal class IsobandLevelComparer : IEqualityComparer<BandLevelKey>
			{
				public bool Equals(BandLevelKey x, BandLevelKey y)
				{
					// Bands are compared with == first, then thicknesses within 1e-6, so 0.2000004
					// and 0.2 on the same band count as equal.
					if (x.Iband == y.Iband)
					{
						return MathUtils.AreSameValue(x.Thickness, y.Thickness, 1e-06);
					}

					return false;
				}

				public int GetHashCode(BandLevelKey obj)
				{
					// Hash uses only the band hash, since thicknesses match within a tolerance.
					int bandHash = obj.Iband.GetHashCode();
					return bandHash;
				}
			}
		}
	}
}

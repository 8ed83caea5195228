/*
 * Turns per-element result values into filled colour bands on a 2D scene, and offers helpers that
 * average those values before drawing. Both averaging methods rewrite the values dictionary in
 * place, smoothing either per node across elements or per element across its nodes. They also
 * report the extreme values, and the elements holding them, through ref arguments. Each Present
 * method builds an Isobands object with a band count, lets one of its AddResults methods classify
 * the values, and then draws every band's closed polylines filled with that band's colour.
 * Averaging must therefore run before a Present call to affect the picture.
 */
namespace GALVENO.UI.Presentation2D.Mesh.IsoBand
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using CI.Geometry2D;
	using CI.SceneDrw2D;
	using System.Windows.Media;
	using CI.Geometry2D.Utils;
	using System.Windows;
	using CI.Math;
	using System.ComponentModel.Design;
	using CI.Geometry3D;
	using CI.GraphicModel.Mesh;
	using AnalysisModel;
	using CI.GraphicModel.Strategy.RegionStrategy;

	/// <summary>
	/// Presenter for isobands in 2D.
	/// </summary>
	public static class IsoBandPresenter2D
	{
		/// <summary>
		/// Running sum and count for one node Ident; an accumulator that received nothing averages
		/// to 0 instead of dividing by zero.
		/// </summary>
		private class AvgNodeValue
		{
			private int count = 0;
			private double valuesSummation = 0;

			public void AddValue(double val)
			{
				this.valuesSummation += val;
				this.count++;
			}

			public double GetAvgValue()
			{
				if (this.count == 0)
					return 0;
				return this.valuesSummation / this.count;
			}
		}

		/// <summary>
		/// Calculates the average value of the element in the node
		/// </summary>
		/// <param name="values">Values of the elements.</param>
		/// <param name="nodesCapacity">Expected number of nodes.</param>
		public static void AverageTheValuesInNodes(IDictionary<int, ElementValuesBase> values, int nodesCapacity, ref int minElemId, ref double min, ref int maxElemId, ref double max)
		{
			// First pass: every value sharing an Ident, across all elements, goes into one
			// accumulator, so a node seen by three elements with 1, 2 and 6 averages to 3.
			Dictionary<int, AvgNodeValue> tmpDict = new Dictionary<int, AvgNodeValue>(nodesCapacity);
			foreach (var val in values.Values)
			{
				foreach (BaseValue item in val.AllValues)
				{
					AvgNodeValue avgVal;
					// A missing key leaves avgVal null, which triggers creation of the accumulator
					// below.
					tmpDict.TryGetValue(item.Ident, out avgVal);
					if (avgVal == null)
					{
						avgVal = new AvgNodeValue();
						tmpDict.Add(item.Ident, avgVal);
					}

					avgVal.AddValue(item.Value);
				}
			}

			// Second pass: the shared average is written back into every element; ToList snapshots
			// the values before SetValue writes to them.
			foreach (var item in values)
			{
				foreach (var nodeVal in item.Value.AllValues.ToList())
				{
					// The lookup cannot miss, because the first pass added an accumulator for
					// every Ident in the same elements.
					item.Value.SetValue(nodeVal.Ident, tmpDict[nodeVal.Ident].GetAvgValue());
				}

				// min and max are not reset here, so callers must seed them; each value can only
				// push them further outward.
				CheckMinMax(item.Value, item.Key, ref minElemId, ref min, ref maxElemId, ref max);
			}
		}

		/// <summary>
		/// Replaces every value of each listed element with that element's own mean, so node values
		/// 2, 4 and 9 all become 5. Elements without an entry in values are skipped, and the
		/// extremes are updated as in AverageTheValuesInNodes.
		/// </summary>
		public static void AverageTheValuesInElementes(IDictionary<int, ElementValuesBase> values, int nodesCapacity, IList<IFemElement2D> elements, ref int minElemId, ref double min, ref int maxElemId, ref double max)
		{
			foreach (var e in elements)
			{
				ElementValuesBase val;
				if (values.TryGetValue(e.ID, out val))
				{
					AvgNodeValue avgVal = new AvgNodeValue();
					foreach (BaseValue item in val.AllValues)
					{
						avgVal.AddValue(item.Value);
					}
					foreach (var nodeVal in val.AllValues.ToList())
					{
						val.SetValue(nodeVal.Ident, avgVal.GetAvgValue());
					}
					CheckMinMax(val, e.ID, ref minElemId, ref min, ref maxElemId, ref max);
				}
			}
		}

		public static void PresentIsobands(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double opacity)
		{
			// Uses a fixed 20 bands and passes no range, unlike the overload below that passes min
			// and max.
			Isobands isobands = new Isobands(20);
			isobands.AddResultsToIsobands(nodes, points, elements, values);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentIsobands(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, double opacity)
		{
			Isobands isobands = new Isobands(20);
			isobands.AddResultsToIsobands(nodes, points, elements, values, min, max);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentIsobands2(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, double opacity, bool negative, bool reverse, int numColors = 18)
		{
			// The band count comes from numColors, which defaults to 18.
			Isobands isobands = new Isobands(numColors);
			isobands.AddResultsToIsobands2(nodes, points, elements, values, min, max, negative, reverse);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentIsobandsWithLimits(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, bool useLimits, double minLimit, double maxLimit, double opacity, bool negative, bool reverse, int numColors = 18)
		{
			Isobands isobands = new Isobands(numColors);
			isobands.AddResultsToIsobandsWithLimits(nodes, points, elements, values, min, max, useLimits, minLimit, maxLimit, negative, reverse);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentIsobandsWithVariableOpacity(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, IList<double> opacityList)
		{
			// One band per opacity entry, so the drawing step can pair bands and opacities by
			// index.
			Isobands isobands = new Isobands(opacityList.Count);
			isobands.AddResultsToIsobands(nodes, points, elements, values, min, max);
			DrawIsobandsWithVariableOpacity(scene, isobands, opacityList);
		}

		public static void PresentNegativePositiveWithVariableOpacity(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, IList<double> opacityList)
		{
			Isobands isobands = new Isobands(opacityList.Count);
			// Negative is fixed to false and the colour count to 16 here.
			isobands.AddResultsToIsobandsNegativePositive(nodes, points, elements, values, min, max, false, 16);
			DrawIsobandsWithVariableOpacity(scene, isobands, opacityList);
		}

		public static void PresentNegativePositiveInTwoDimensions(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, double opacity)
		{
			Isobands isobands = new Isobands(20);
			isobands.AddResultsToIsobandsNegativePositive(nodes, points, elements, values, min, max, false, 16);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentNegativePositive(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, double opacity, bool negative, int numberOfColors = 16)
		{
			// The band count stays at 20, and numberOfColors goes only to the classification call.
			Isobands isobands = new Isobands(20);
			isobands.AddResultsToIsobandsNegativePositive(nodes, points, elements, values, min, max, negative, numberOfColors);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentGreenOrangeRed(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double lowerLimitSatisfyCheck, double opacity)
		{
			Isobands isobands = new Isobands(20);
			isobands.AddResultsToIsobandsGreenOrangeRed(nodes, points, elements, values, lowerLimitSatisfyCheck);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentUserDefined(IList<Isoband> userIsobands, Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double opacity)
		{
			Isobands isobands = new Isobands(20);
			isobands.AddResultsToUserIsobands(userIsobands, nodes, points, elements, values);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentIsobandsUserBandValues(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, IList<double> bandsValues, double min, double max, double opacity)
		{
			Isobands isobands = new Isobands(20);
			isobands.AddResultsToIsobands(nodes, points, elements, values, bandsValues, min, max);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentCheckValueIsobands(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double opacity, System.Windows.Media.Color lastColor)
		{
			Isobands isobands = new Isobands(20);
			isobands.AddResultsCheckValueIsobands(nodes, points, elements, values, lastColor);
			DrawIsobands(scene, isobands, opacity);
		}

		public static void PresentFailingValueIsobands(Scene2D scene, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double opacity, System.Windows.Media.Color lastColor)
		{
			Isobands isobands = new Isobands(20);
			isobands.AddResultsFailingValueIsobands(nodes, points, elements, values, lastColor);
			DrawIsobands(scene, isobands, opacity);
		}

		/// <summary>
		/// Each band becomes one Path2D holding all of its polylines as closed outlines, filled
		/// with the band colour at the given opacity and drawn with no outline pen; Z coordinates
		/// are dropped.
		/// </summary>
		public static void DrawIsobands(Scene2D scene, Isobands isobands, double opacity)
		{
			foreach (Isoband iso in isobands.BaseBands)
			{
				Scene2D.Brush isoBrush = new Scene2D.Brush(iso.Color.Opacity(opacity));

				var path = new CI.GiCL2D.Path2D();
				foreach (IPolyLine3D polyline in iso.BaseBands)
				{
					var pointList = new List<Point>(polyline.Count);
					for (int i = 0; i < polyline.Count; i++)
					{
						ISegment3D seg = polyline[i];
						// Only the first segment adds its start point and every segment adds its
						// end, so three segments give four points without repeats.
						if (i == 0)
							pointList.Add(new Point(seg.StartPoint.X, seg.StartPoint.Y));

						pointList.Add(new Point(seg.EndPoint.X, seg.EndPoint.Y));
					}

					path.AddPolyline(new CI.GiCL2D.Path2D.Polyline(pointList, true, null));
				}

				scene.AddRegion(path, isoBrush, null);
			}
		}

		private static void DrawIsobandsWithVariableOpacity(Scene2D scene, Isobands isobands, IList<double> opacityList)
		{
			// If the number of bands differs from the number of opacities, nothing at all is
			// drawn.
			if (isobands.BaseBands.Count != opacityList.Count)
			{
				return;
			}

			for (int index = 0; index < isobands.BaseBands.Count; index++)
			{
				Isoband iso = isobands.BaseBands[index];
				double opacity = opacityList[index];
				Scene2D.Brush isoBrush = new Scene2D.Brush(iso.Color.Opacity(opacity));

				var path = new CI.GiCL2D.Path2D();
				foreach (IPolyLine3D polyline in iso.BaseBands)
				{
					var pointList = new List<Point>(polyline.Count);
					for (int i = 0; i < polyline.Count; i++)
					{
						ISegment3D seg = polyline[i];
						if (i == 0)
							pointList.Add(new Point(seg.StartPoint.X, seg.StartPoint.Y));

						pointList.Add(new Point(seg.EndPoint.X, seg.EndPoint.Y));
					}

					path.AddPolyline(new CI.GiCL2D.Path2D.Polyline(pointList, true, null));
				}

				scene.AddRegion(path, isoBrush, null);
			}
		}


		/// <summary>
		/// Strict comparisons keep the first element that reaches an extreme, so later ties do not
		/// change the id. With min seeded above max, the first value updates both.
		/// </summary>
		private static void CheckMinMax(ElementValuesBase val, int id, ref int minElemId, ref double min, ref int maxElemId, ref double max)
		{
			foreach (BaseValue node in val.AllValues)
			{
				if (node.Value > max)
				{
					max = node.Value;
					maxElemId = id;
				}
				if (node.Value < min)
				{
					min = node.Value;
					minElemId = id;
				}
			}
		}
	}
}

/*
 * Draws a 2D map of design stresses for the member parts of a linear design result, with one value
 * per element, and builds a legend scene and optional principal-stress tensor symbols. Results are
 * gathered per calculation case and part. Each element of the first case is then matched by number
 * in the other cases to pick its governing tension or compression value. Elements that pass the
 * limits fill the selected list and the value dictionary. These, with the mesh nodes (transformed
 * when needed), feed TriangulatedMeshPresenter2D.InvertFacade, and the same minimum and maximum
 * drive the legend.
 */
using GALVENO;
using CI.Common.UnitConverters;
using CI.GraphicModel.Mesh;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.PresentationStrategy;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnalysisModel;
using CI.Math;
using SyneLin.DRDesignPresenter.Properties;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult2DPresenter
	{
		/// <summary>
		/// Returns early, leaving sceneLegend null and the scene unchanged, when scene, model, the
		/// filtered parts or result is null. With onlyCheckedParts set, parts must not be null,
		/// because the LINQ filter runs before that check.
		/// </summary>
		public static void DrawDesignStress(Scene2D scene, bool tenzors, IDRModel2D model, DRDResultLinear result, IList<MemberPart2D> parts,
			Matrix matrix, IList<DRCalcCase> calcCases, double limitPressureValue, double limitTensionValue, double scale, bool onlyCheckedParts,
			out Scene2D sceneLegend)
		{
			sceneLegend = null;
			if (scene == null) return;
			var cutParts = parts;
			if (onlyCheckedParts) cutParts = parts.Where(x => x.NeedCheck).ToList();
			if (model == null || cutParts == null) return;
			if (result == null) return;
			// CalcMaxValue fills d for each element, and each tensor entry stores its own copy
			// because Point is a value type.
			Point d = new Point();
			var vertices = result.Mesh.Vertices.ToDictionary(x => x.Number, x => x.Value);
			var results = new List<List<ResultElement2D>>();
			var first = true;
			foreach (MemberPart2D part in cutParts)
			{
				for (var i = 0; i < calcCases.Count; i++)
				{
					// One list per calculation case is created during the first part only, so
					// results[i] keeps the case order across all parts.
					if (first)
						results.Add(new List<ResultElement2D>());
					var res = result.GetResult(part, calcCases[i].CalcCaseType);
					// A missing result skips only this case for this part; elements of the other
					// case lists are matched to results[0] by element number.
					if (res == null) continue;
					results[i].AddRange(res);
				}
				first = false;
			}
			var tenzorDiagr = new List<KeyValuePair<Point, IList<TenzorData>>>();
			var tenzSelected = new List<IAnalysisElemBase>();
			var dict = new Dictionary<int, ElementValuesBase>();
			var converterStress = new StressConverter();
			var maxVal = double.NegativeInfinity;
			var minVal = double.PositiveInfinity;
			var maxValue = double.NaN;
			// results[0] fixes the element order; the other case lists are matched to it by element
			// number, and an empty results list yields no elements.
			for (var i = 0; results.Count > 0 && i < results[0].Count; i++)
			{
				var reselem = results[0][i];

				MainValues surface = null;
				MainValues baseVal = null;

				for (var j = 0; j < results.Count; j++)
				{
					// Case 0 uses the same index i, while the other cases search by element
					// number; k is -1 when the element has no result in that case.
					var k = j == 0 ? i : results[j].FindIndex(x => x.Element.Number == reselem.Element.Number);
					if (k < 0) continue;
					foreach (var node in results[j][k].ElementNodes)
					{
						var value = new MainValues(node[0], node[1], node[2]);
						// Across all cases and nodes, surface keeps the node with the largest
						// positive MaxValue, and baseVal keeps the node with the smallest MinValue
						// among nodes whose MaxValue is negative. The 1e-10 tolerance treats
						// near-zero values as neither.
						if (value.MaxValue().IsGreater(0f, 1e-10f))
						{
							if (surface == null || value.MaxValue().IsGreater(surface.MaxValue(), 1e-10f))
								surface = value;
						}
						if (value.MaxValue().IsLess(0f, 1e-10f))
						{
							if (baseVal != null)
							{
								if (!value.MinValue().IsLess(baseVal.MinValue(), 1e-10f))
									continue;
							}
							baseVal = value;
						}
					}
				}
				//get/compare "max" value
				var max = reselem.Element.CalcMaxValue(result.Mesh.Elements, vertices, ref d);

				// maxValue is updated before the limit checks, so elements dropped below still
				// affect the value passed to the tensor presenter.
				if (maxValue.IsNotANumber())
				{
					maxValue = max.Item1;
				}
				else
				{
					maxValue = maxValue.MaximumValue(max.Item1);
				}
				float value2 = 0f;
				// Tension takes precedence: an element with any qualifying tensile node is judged
				// only by it, so with limitTensionValue 2 a value of 1.5 drops the element. An
				// element with neither kind keeps value2 at 0 and is still drawn.
				if (surface != null)
				{
					value2 = surface.MaxValue();
					if (value2 < limitTensionValue) continue;
					tenzorDiagr.Add(new KeyValuePair<Point, IList<TenzorData>>(d,
						new List<TenzorData> {new TenzorData(surface.MaxValueIndex(), value2.RoundValue(2))}));
				}
				else
				{
					if (baseVal != null)
					{
						// For example, with limitPressureValue -10 a minimum of -12 is kept and -8
						// is dropped by the check below.
						value2 = baseVal.MinValue();
						// Magnitudes are compared, as the caller passes the limit negated, or
						// double.MaxValue to hide compression: elements less compressed than the
						// limit are dropped; rounding to four places keeps values at the limit
						// from being dropped.
						if (Math.Abs(value2.RoundValue(4)) < Math.Abs(limitPressureValue)) continue;
						tenzorDiagr.Add(new KeyValuePair<Point, IList<TenzorData>>(d,
							new List<TenzorData> {new TenzorData(baseVal.MinValueIndex(), value2.RoundValue(2))}));
					}
				}

				tenzSelected.Add(reselem.Element);
				// Only kept elements reach this point, so minVal and maxVal span exactly the drawn
				// values that set the colour range and legend.
				maxVal = Math.Max(maxVal, value2);
				minVal = Math.Min(minVal, value2);
				ElementValuesBase values = null;
				var feElem = reselem.Element as IFemElement2D;
				if (feElem != null)
				{
					values = new ElementValues();
					for (var j = 0; j < reselem.ElementNodes.Count; j++)
					{
						var n = reselem.ElementNodes[j].Number;
						var index = 0;
						// Every node of the element gets the same rounded value2, and a node
						// number that matches none of Node1 to Node4 falls back to index 0.
						if (feElem.Node1 == n)
							index = 0;
						else if (feElem.Node2 == n)
							index = 1;
						else if (feElem.Node3 == n)
							index = 2;
						else if (feElem.Node4 == n)
							index = 3;
						((ElementValues)values).SetValue(index, (value2).RoundValue(2));
					}
				}
				else if (reselem.Element is IFemElement2DPoly)
				{
					// The first node goes into Value and the remaining nodes go to positions 0
					// onward, which is why the size is the node count minus one.
					values = new ElementPolyValues(reselem.ElementNodes.Count - 1);
					for (var j = 0; j < reselem.ElementNodes.Count; j++)
					{
						var n = reselem.ElementNodes[j].Number;
						if (j == 0)
							((ElementPolyValues)values).Value = value2.RoundValue(2);
						else
							((ElementPolyValues)values).SetValue(j - 1, (value2).RoundValue(2));
					}
				}
				// Dictionary.Add throws if an element number occurs twice in results[0].
				dict.Add(reselem.Element.Number, values);
			}
			Dictionary<int, IPoint3D> allNodes = null;
			Dictionary<int, IPoint3D> requestedNodes;
			// Nodes and vertices pass through the matrix only when it is not the identity;
			// otherwise the mesh points are used as they are.
			if (matrix.IsIdentity)
			{
				allNodes = result.Mesh.Nodes.ToDictionary(x => x.Number, x => x);
				requestedNodes = result.Mesh.Vertices.ToDictionary(x => x.Number, x => x.Value);
			}
			else
			{
				Func<IPoint3D, IPoint3D> transform = x => matrix.Transform(x);
				allNodes = result.Mesh.Nodes.ToDictionary(x => x.Number, transform);
				requestedNodes = result.Mesh.Vertices.ToDictionary(x => x.Number, transform);
			}
			//Generate Scene
			if (maxVal.IsNegativeInfinity())
				maxVal = 0;
			if (minVal.IsPositiveInfinity())
				minVal = 0;
			TriangulatedMeshPresenter2D.InvertFacade(scene, allNodes, requestedNodes, tenzSelected, dict, minVal, maxVal,
				1, false, 16);

			// The legend title inserts the converted stress unit label into the resource format
			// string.
			sceneLegend = SmallTriangulatedMeshPresenter2D.Invert(minVal, maxVal, converterStress,
				string.Format(Resources.LegendStressFormat, converterStress.Convert(1d, typeof(string), Resources.LegendStressUnit, null)),
				string.Empty, false, -0.005, 16, false);
			if (tenzors)
			{
				var rect = new System.Windows.Rect();
				foreach (MemberPart2D part in cutParts)
				{
					if (part.Body != null)
						rect.Union(part.Body.Outline.BoundingRectangle);
				}
				// The tensor symbols use the collected points, the overall maxValue and the given
				// scale.
				TenzorPresenter2D instance = TenzorPresenter2D.GetInstance(tenzorDiagr, maxValue, scale, TenzorPallete.BlueYellow, double.PositiveInfinity, double.NegativeInfinity, -0.0003, 1);
				scene.Add(instance);
			}
		}
	}
}

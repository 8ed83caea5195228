/*
 * Renders topology-optimization stress results of a 2D model into a scene. For each selected
 * member part, the result elements at the chosen density index are gathered. Each element gets one
 * signed stress value: tension takes its largest positive principal stress, and compression takes
 * its most negative smallest one. Elements under the given limits are dropped. The kept values
 * fill per-vertex or centre/edge value sets for coloring, while one principal direction per
 * element feeds an optional tensor overlay. Coordinates pass through the view matrix before
 * drawing, and a legend over the same range is returned through the out parameter.
 */
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using GALVENO.UI.Presentation2D.Misc;
using GALVENO.UI.Presentation2D.PresenterContainers;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnalysisModel;
using CI.DataModel2D;
using Point = System.Windows.Point;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
      
        /// <summary>
        /// Returns early, with sceneLegend left null, when the scene, model, part list or result is
        /// missing. When onlyCheckedParts is set, the parts are narrowed to those with Checked set
        /// before any result is read.
        /// </summary>
        public static void DrawDesignTopoStress(Scene2D scene, bool tenzors, IDRModel2D model, DRDResultTopologyOptimization result, IList<MemberPart2D> parts, System.Windows.Media.Matrix matrix, DRCalcCase calcCases, int densityIndex, double limitPressureValue, double limitTensionValue, double scale, bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            sceneLegend = null;
            if (scene == null)
                return;
            var clonedParts = parts;
            if (onlyCheckedParts)
                clonedParts = parts.Where(x => x.Checked).ToList();
            if (model == null || clonedParts == null)
                return;
            if (result == null)
                return;
            // Vertex positions keyed by Id, used by the middle-point calculation; a repeated
            // vertex Id makes ToDictionary throw.
            Dictionary<int, IPoint3D> modelVertices = result.Model.Vertices.ToDictionary(x => x.Id, x => x.Position);
            var results = new List<ResultElement2D>();

            foreach (var part in clonedParts)
            {
                // A part with no result at this density index returns null and contributes no
                // elements.
                var resultElems = result.GetValue(part, densityIndex);
                if (resultElems != null)
                {
                    results.AddRange(resultElems);
                }
            }
            IList<KeyValuePair<Point, IList<TenzorData>>> tenzorList = new List<KeyValuePair<Point, IList<TenzorData>>>();
            var analEls = new List<IAnalysisElemBase>();
            var elVals = new Dictionary<int, ElementValuesBase>();
            StressConverter st = new StressConverter();
            var minValue = double.PositiveInfinity;
            var maxValue = double.NegativeInfinity;
            var eqPrev = double.NaN;
            MainValues maxTension = null;
            MainValues maxPressure = null;
            Point anchor = default(Point);
            // maxTension and maxPressure are reset for each element, so each element is
            // judged against the extreme found over its own nodes only.
            for (var i = 0; i < results.Count; i++)
            {
                var res = results[i];
                maxTension = null;
                maxPressure = null;
                foreach (var nodeRes in res.Nodes)
                {
                    var mv = MainValues.Create(nodeRes.GetPrincipal(0),
                        nodeRes.GetPrincipal(1), nodeRes.GetPrincipal(2));
                    // A node counts as tensile when its largest principal stress is above zero
                    // within the 1e-10 tolerance; the node with the largest such value wins.
                    if (IsGreater(mv.SigmaLargest, 0f, 1e-10f))
                    {
                        if (maxTension == null ||
                            IsGreater(mv.SigmaLargest, maxTension.SigmaLargest, 1e-10f))
                            maxTension = mv;
                    }
                    // A node counts as compressed only when even its largest principal stress is
                    // below zero; among those, the node with the most negative smallest stress
                    // wins. A node with mixed signs therefore feeds only the tension branch.
                    if (IsLess(mv.SigmaLargest, 0f, 1e-10f))
                    {
                        if (maxPressure == null ||
                            IsLess(mv.SigmaSmallest, maxPressure.SigmaSmallest, 1e-10f))
                            maxPressure = mv;
                    }
                }
                // The call updates the shared anchor, which becomes this element's tensor
                // position. Its first item is folded into eqPrev as a minimum over every element,
                // including ones later skipped by the limits; eqPrev stays NaN when there are no
                // results.
                var midNds = TensionPresenter.CalculateMiddlePoint(res.Element, result.Model.Nodes, modelVertices, ref anchor);
                if (double.IsNaN(eqPrev))
                    eqPrev = midNds.Item1;
                else
                    eqPrev = Math.Min(eqPrev, midNds.Item1);
                // If no node is tensile or compressed (no nodes, or all stresses within tolerance
                // of zero), value stays 0 and the element is still drawn, but without a tensor.
                var value = 0f;
                // Tension takes precedence: when the element has any tension, its compression is
                // not considered.
                if (maxTension != null)
                {
                    value = maxTension.SigmaLargest;
                    // Example: with limitTensionValue 5, an element whose peak tension is 3 is
                    // skipped entirely, neither colored nor given a tensor.
                    if(value < limitTensionValue)
                        continue;
                    // The tension tensor uses the NormalX direction, with the stress magnitude as
                    // its length.
                    tenzorList.Add(new KeyValuePair<Point, IList<TenzorData>>(anchor, new List<TenzorData>() { new TenzorData(maxTension.NormalX, (double) Math.Abs(maxTension.SigmaLargest)) }));
                }
                else if(maxPressure != null)
                {
                    value = maxPressure.SigmaSmallest;
                    // Compression is tested by magnitude: with limitPressureValue 5, -4 is skipped
                    // and -7 is kept, leaving value -7, so the color range extends below zero.
                    if(Math.Abs(value) < limitPressureValue)
                        continue;
                    // Compression uses the NormalY direction, again with the absolute stress as
                    // length.
                    tenzorList.Add(new KeyValuePair<Point, IList<TenzorData>>(anchor, new List<TenzorData>() { new TenzorData(maxPressure.NormalY, (double) Math.Abs(maxPressure.SigmaSmallest)) }));
                }

                minValue = Math.Min(minValue, value);
                maxValue = Math.Max(maxValue, value);
                analEls.Add(res.Element);
                ElementValuesBase elval = null;
                // For elements with named vertices, each result node is matched to Vertex0 to
                // Vertex3 by Id to pick its slot; a node matching none falls back to slot 0.
                if (res.Element is IFemElement2D el)
                {
                    elval = new ElementPolyValues();
                    for (var j = 0; j < res.Nodes.Count; j++)
                    {
                        var vId = res.Nodes[j].Id;
                        var index = 0;
                        if (el.Vertex0 == vId)
                        {
                            index = 0;
                        }
                        else if (el.Vertex1 == vId)
                        {
                            index = 1;
                        }
                        else if (el.Vertex2 == vId)
                        {
                            index = 2;
                        }
                        else if (el.Vertex3 == vId)
                        {
                            index = 3;
                        }
                        // Every slot receives the element's single value, passed through
                        // CalculateEquivalentStress together with the node Id.
                        elval.SetValue(index, CalculateEquivalentStress(vId, value));
                    }
                }
                else if (res.Element is IFemElement2DPoly)
                {
                    // For polygon elements, the first result node supplies the centre value and
                    // the remaining nodes fill slots from 0 upward, so Count - 1 slots are
                    // allocated.
                    elval = new ElementPolyValues(res.Nodes.Count - 1);
                    for (var j = 0; j < res.Nodes.Count; j++)
                    {
                        var vId = res.Nodes[j].Id;
                        if (j == 0)
                            ((ElementPolyValues)elval).CenterValue = CalculateEquivalentStress(vId, value);
                        else
                            elval.SetValue(j - 1, CalculateEdgeStress(vId, value));
                    }
                }
                // An element of neither kind is stored with a null value set. Add throws if two
                // results share an element Id.
                elVals.Add(res.Element.Id, elval);
            }

            Dictionary<int, IPoint3D> dictOrdZ = null;
            Dictionary<int, IPoint3D> roMatrix = null;

            // Positions are transformed by hand only when the matrix has an inverse; a degenerate
            // matrix leaves the model coordinates untouched.
            if (!matrix.HasInverse)
            {
                dictOrdZ = result.Model.Points.ToDictionary(x => x.Id, x => x);
                roMatrix = result.Model.Vertices.ToDictionary(x => x.Id, x => x.Position);
            }
            else
            {
                // Applies the WPF Matrix as an affine map on X and Y in row-vector form, keeping
                // Z. Example: M11 = M22 = 2, OffsetX = 10 and all other terms 0 maps (1, 3) to
                // (12, 6).
                Func<IPoint3D, IPoint3D> getPos = x => x.NewPoint((double)matrix.M11 * x.X + (double)matrix.M21 * x.Y + (double)matrix.OffsetX, (double)matrix.M12 * x.X + (double)matrix.M22 * x.Y + (double)matrix.OffsetY, x.Z);
                dictOrdZ = result.Model.Points.ToDictionary(x => x.Id, getPos);
                roMatrix = ((IEnumerable<IPoint3D>)result.Model.Vertices).ToDictionary(x => x.Id, getPos);
            }
            // minValue and maxValue stay infinite only when no element is drawn; the range then
            // falls back to zero.
            if (double.IsInfinity(minValue))
                minValue = 0;
            if (double.IsInfinity(maxValue))
                maxValue = 0;

            // Only elements that passed the limits are drawn, colored over minValue to maxValue;
            // maxValue is passed before minValue here.
            ScenePresenter2D.DrawFiniteElements(scene, dictOrdZ, roMatrix, analEls, elVals, maxValue, minValue, 1.0, false, 16);

            // The legend uses the same range, with a unit caption built by formatting the
            // converter's output for 1 into the stress-unit template.
            sceneLegend = LegendPresenter.DrawLegend(maxValue, minValue, st, string.Format(Constant.String1178_StressUnit, st.Convert(1d, typeof(string), Constant.String212_Format, null)), string.Empty, false, -5E-3, 16, false);
            
            if (tenzors)
            {
                // The overlay holds one tensor per drawn element that had tension or compression,
                // and receives eqPrev together with the caller's scale.
                TenzorPresenter2D tenzorPres =
                    TenzorPresenter2D.CreateTenzorPresenter(tenzorList, eqPrev,
                        scale,
                        TenzorPallete.LevelPallete, double.PositiveInfinity, double.NegativeInfinity, -0.3E-3,
                        1);
                scene.Add(tenzorPres);
            }
        }
    }
}

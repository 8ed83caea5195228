/*
 * Draws a 2D stress picture of a continuous topology-optimization result into the given scene,
 * returns a matching color legend as a separate scene, and optionally overlays principal-stress
 * glyphs. Result elements are gathered per part (all parts, or only checked ones) for one density
 * index. For each element the nodes are scanned for the strongest tension or pressure, which
 * decides a single glyph and whether the element passes the limit filters. Surviving elements get
 * nodal values Tensor1+Tensor2 for the color fill, and these widen a global min/max range. The
 * vertex maps, moved by the matrix unless it is identity, are then handed with that range to the
 * mesh drawer and the legend builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALVENO;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using CI.Common;
using AnalysisModel;
using GALVENO.UI.Presentation2D.Model.Physical;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        ///   Vykresli (2D style) spojitou topologickou optimalizaci
        /// </summary>
        public static void DrawDesignTopoStressMain(Scene2D scene, bool tenzors, IDRModel2D model,
            DRDResultTopologyOptimization result, IList<MemberPart2D> parts, Matrix matrix, DRCalcCase calcCases, int densityIndex, double limitPressureValue, double limitTensionValue, double scale, bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            // Set before any early return, so callers get a null legend whenever nothing is drawn.
            sceneLegend = null;
            if (scene == null) return;
            var partsToDraw = parts;
            if (onlyCheckedParts)
            {
                partsToDraw = parts.Where(p => p.Checked).ToList();
            }
            if (model == null || partsToDraw == null) return;
            if (result == null) return;
            // Id-to-point map of the analysis mesh vertices, reused by every element's precision
            // computation below.
            var verticesOrigin = result.OriginalMesh.Vertices.ToDictionary(x => x.Id, x => x as IPoint3D);

            var resultsElement = new List<ResultElement2D>(); //bude obsahovat vysledky pro aktualni pouzity case

            foreach (var part in partsToDraw)
            {
                // Elements are fetched for the requested density index; parts yielding null add
                // nothing.
                var resultElemsPart = result.GetElementOnPart2DIH(part, densityIndex);
                if (resultElemsPart != null)
                {
                    resultsElement.AddRange(resultElemsPart);
                }
            }

            var tenzorsData =new List<KeyValuePair< System.Windows.Point, IList <TenzorData>>>();
            var legendPoints = new List<IAnalysisElemBase>();
            var elementValues = new Dictionary<int, ElementValuesBase>();
            var stressConverter = GlobalSettings.Input.StressConverter;
            // The infinities mean "no value yet", so the first nodal value replaces them; if no
            // node is ever processed they survive the loop and are reset after it.
            var maxValue = double.NegativeInfinity;
            var minValue = double.PositiveInfinity;
            // NaN marks "not yet set"; after the loop this holds the largest precision over all
            // processed elements, including those later dropped by the limit checks, since it is
            // taken before them.
            var precisionValues = double.NaN;
            MainValues maxPressure = null;
            MainValues maxTension = null;
            System.Windows.Point physCenter = default(System.Windows.Point);
            for (var i = 0; i < resultsElement.Count; i++)
            {
                var resElement = resultsElement[i];
                // Reset per element so one element's extremes never leak into the next.
                maxPressure = null;
                maxTension = null;
                #region max tension and pressure

                foreach (var node in resElement.Nodes)
                {
                    var mainPrincipalValues = new MainValues(node[0], node[1], node[2]);
                    // Nodes with non-negative Tensor1 (tolerance 1e-10) compete for maxTension,
                    // the largest Tensor1 winning.
                    if (IsGreaterOrEqual(mainPrincipalValues.Tensor1, 0f, 1e-10f))
                    {
                        if (maxTension == null || IsGreaterOrEqual(mainPrincipalValues.Tensor1, maxTension.Tensor1, 1e-10f))
                        {
                            maxTension = mainPrincipalValues;
                        }
                    }
                    // Nodes with non-positive Tensor1 compete for maxPressure by smallest Tensor2;
                    // a node with Tensor1 of zero can qualify for both.
                    if (IsLessOrEqual(mainPrincipalValues.Tensor1, 0f, 1e-10f))
                    {
                        if (maxPressure == null || IsLessOrEqual(mainPrincipalValues.Tensor2, maxPressure.Tensor2, 1e-10f))
                        {
                            maxPressure = mainPrincipalValues;
                        }

                    }
                }
                
                #endregion

                // physCenter is passed by ref and is the point used below as the anchor of this
                // element's glyph.
                var elemPrecision = resElement.AnalysisElement.GetPrecision(result.OriginalMesh.RefractedMesh.InitialData.InitialDataInfo.UserDefinedDataInfo, verticesOrigin, ref physCenter);

                if (double.IsNaN(precisionValues))
                {
                    precisionValues = elemPrecision.Item1;
                }
                else
                {
                    precisionValues = Math.Max(precisionValues, elemPrecision.Item1);
                }

                double val = 0;
                // Tension takes precedence: pressure is only considered when no node had a
                // non-negative Tensor1.
                if (maxTension != null)
                {
                    val = maxTension.Tensor1;
                    // Skipped elements get no glyph, no color fill, no legend entry and do not
                    // affect min/max; e.g. with limitTensionValue 5 an element whose peak Tensor1
                    // is 3 is dropped.
                    if (val < limitTensionValue) continue;
                    tenzorsData.Add(new KeyValuePair<System.Windows.Point, IList<TenzorData>>(physCenter, new List<TenzorData>()
                    {
                        new TenzorData(maxTension.Angle1, (double)Math.Abs(maxTension.Tensor1))
                    }));
                        

                }
                else if (maxPressure != null)
                {
                    val = maxPressure.Tensor2;
                    // Pressure is compared by magnitude, so the limit is a positive number; e.g.
                    // Tensor2 of -8 against a limit of 5 is kept.
                    if (Math.Abs(val) < limitPressureValue) continue;
                    tenzorsData.Add(new KeyValuePair<System.Windows.Point, IList<TenzorData>>(physCenter, new List<TenzorData>()
                    {
                            new TenzorData(maxPressure.Angle2, (double)Math.Abs(maxPressure.Tensor2))
                        }));
                }
                
                // Elements with no nodes set neither extreme, skip both filters and still reach
                // this point.
                legendPoints.Add(resElement.AnalysisElement);
                ElementValuesBase elemValues = null;
                var aef = resElement.AnalysisElement as AnalysisModel.IFemElement2D;
                if (aef != null)
                {
                    // Each node is placed in a corner slot 0 to 3 by matching its id to P1..P4; an
                    // id matching none falls back to slot 0.
                    elemValues = new ElementValues(); //anisoparametricky prvek
                    int j = 0;
                    while (j < resElement.Nodes.Count)
                    {
                        int k = resElement.Nodes[j].Id;
                        var node = resElement.Nodes[j];
                        var da = new MainValues(node[0], node[1], node[2]);
                        // The colored quantity is the sum of both principal values, not either one
                        // alone.
                        val = da.Tensor1 + da.Tensor2;
                        maxValue = Math.Max(maxValue, val);
                        minValue = Math.Min(minValue, val);
                        int kll = 0;
                        if (aef.P1 == k) kll = 0;
                        else if (aef.P2 == k) kll = 1;
                        else if (aef.P3 == k) kll = 2;
                        else if (aef.P4 == k) kll = 3;
                        elemValues.SetValue(kll, CreateNodeValue(k, (float)val));
                        j++;
                    }
                }
                else if (resElement.AnalysisElement is AnalysisModel.IFemElement2DPoly)
                {
                    // Polygon results list the center node first and then one node per edge, hence
                    // Count - 1 edge slots: node 0 goes to the center and node j to edge j-1.
                    elemValues = new ElementPolyValues(resElement.Nodes.Count - 1);
                    int j = 0;
                    while (j < resElement.Nodes.Count)
                    {
                        int k = resElement.Nodes[j].Id;
                        var node = resElement.Nodes[j];
                        var da = new MainValues(node[0], node[1], node[2]);
                        val = da.Tensor1 + da.Tensor2;
                        maxValue = Math.Max(maxValue, val);
                        minValue = Math.Min(minValue, val);
                        if (j == 0)
                        {
                            (elemValues as ElementPolyValues).SetCenterValue(CreateNodeValue(k, (float)val));
                        }
                        else
                        {
                            elemValues.SetValue(j - 1, CreateEdgeValue(k, (float)val));
                        }
                        j++;
                    }
                }
                // Elements of neither type are stored with a null value set; a repeated element id
                // makes Add throw.
                elementValues.Add(resElement.AnalysisElement.Id, elemValues);
            }
            Dictionary<int, IPoint3D> verticesPhys=null, verticesAnl=null;
            var matrixNull = matrix;
            // With an identity matrix the vertices are only cloned; otherwise each clone is
            // multiplied, so the result mesh's own vertices stay untouched in both cases.
            if (matrixNull.IsIdentity)
            {
                // Physical coordinates come from the refracted mesh and analysis coordinates from
                // the original mesh.
                verticesPhys = result.OriginalMesh.RefractedMesh.Vertices.ToDictionary(x => x.Id, y => y.Clone());
                verticesAnl = result.OriginalMesh.Vertices.ToDictionary(x => x.Id, y => (y as IPoint3D).Clone());
            }
            else
            {
                Func<IPoint3D, IPoint3D> transformM = x => x.Clone().Multiply(matrixNull);
                verticesPhys = result.OriginalMesh.RefractedMesh.Vertices.ToDictionary(v => v.Id, transformM);
                verticesAnl = ((IEnumerable<IPoint3D>)result.OriginalMesh.Vertices).ToDictionary(x => x.Id, transformM);
            }
            // A zero range replaces the infinities so the fill and legend get finite bounds when
            // no node was processed.
            if (double.IsPositiveInfinity(minValue))
            {   // nebyly nalezeny zadne body, z nichz by bylo mozne vypocitat minimalni a maximalni hodnoty
                // => nastaveni minima a maxima na 0 pro korektni zobrazeni
                minValue = 0;
            }
            if (double.IsNegativeInfinity(maxValue))
            {   // nebyly nalezeny zadne body, z nichz by bylo mozne vypocitat minimalni a maximalni hodnoty
                // => nastaveni minima a maxima na 0 pro korektni zobrazeni
                maxValue = 0;
            }
             Presenter2DMeshNoLoads.VirutalDraw(scene, verticesPhys, verticesAnl, legendPoints, elementValues, minValue, maxValue, 1, false, 16);
             // The legend uses the same min/max as the fill and is titled with the first-tensor
             // label plus the stress unit.
             sceneLegend = Presenter2DMisc.LegendPresenter2D(minValue, maxValue, stressConverter, CommonRes.FirstTensor + " " + StringConverters.ToStringWithoutEmptyCharacters(stressConverter.BaseUnit), string.Empty, false, -0.005, 16, false);

             if (tenzors)
             {
                 var tenzorBound = new Rect();
                 foreach (var part in partsToDraw)
                 {
                     if (part.Polygon != null)
                     {
                         tenzorBound.Union(part.Polygon.BoundingBox.ToWindowsRect());
                     }
                 }
                 // Glyphs use the per-element centers and magnitudes collected above, sized from
                 // the overall precision and the caller's scale, and are added on top of the mesh
                 // drawing.
                 var tenzorScene = TenzorPresenter2D.DrawTenzors(tenzorsData, precisionValues, scale, default(TenzorPallete), double.PositiveInfinity, double.NegativeInfinity, offset: -0.0003, transparency: 1);
                 scene.Add(tenzorScene);
            }
        }
    }
}

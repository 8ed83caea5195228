/*
 * Draws design stress tensors of 2D members into a scene and builds a matching legend scene.
 * DrawDesignStressTenzors picks the parts to show and asks ComputeStressPoints for the plotted
 * points. ComputeStressPoints merges every calculation case's element results into at most one
 * tension entry and one pressure entry per element. Each entry sits at the element centre, after
 * the view matrix is applied. Its maxTenzor output sets the glyph size used by the presenter. The
 * legend range is read back from the same point list, and the connection steel check service
 * additionally gets von Mises vertices drawn.
 */
using CI.Common.UnitConverters.StressStrain;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Presentation2D.Mesh.Misc;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using GALVENO.UI.Presentation2D.MeshDisplay;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.ServiceInterface;
using SyneLin.ResultServices.ServiceInterface;
using SyneLin.ResultServices.ServiceInterface.TypeResult;
using PrideZa.ViewModel.Colors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TUnit = CI.Common.UnitConverters.StressConverter;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// Draws result of design stress tenzors
        /// </summary>
        public static void DrawDesignStressTenzors(Scene2D scene, IDRModel2D model, DRDResultLinear result, IList<MemberPart2D> parts, IList<DRCalcCase> calcCases,
            System.Windows.Media.Matrix matrix, bool colored, double limitPressureValue, double limitTensionValue, double scale, bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            // draw
            double maxTenzor;
            // With onlyCheckedParts false every part is passed on, including unchecked ones.
            var addedParts = parts;
            if (onlyCheckedParts)
            {
                addedParts = parts.Where(part => part.IsChecked).ToList();
            }
            // maxTenzor stays NaN when no point passes the limits, and that value is handed to the
            // presenter as is.
            IList<KeyValuePair<Point, IList<TenzorData>>> dados = ComputeStressPoints(result, addedParts, calcCases, matrix, limitPressureValue, limitTensionValue, out maxTenzor);
            TenzorPresenter2D tenzorPresenter = PresenterHelper.DrawMeshTenzors(dados, maxTenzor, scale, TenzorPallete.Pallete2);
            // The presenter is added to the caller's scene here, while the legend goes to a
            // separate out scene.
            tenzorPresenter.CheckOUT = true;
            scene.Add(tenzorPresenter);

            // Both legend bounds stay 0 when nothing is plotted. Tension entries are stored
            // negative and pressure entries positive. So the minimum is the strongest tension and
            // the maximum the strongest pressure: with entries -5 and 7 the legend runs from -5 to
            // 7.
            double minTension = 0;
            double maxPressure = 0;
            if (dados.Count > 0)
            {
                // Each point carries exactly one TenzorData, so First() reads its whole value.
                minTension = dados.Min(keyv => keyv.Value.First().Value);
                maxPressure = dados.Max(keyv => keyv.Value.First().Value);
            }

            TUnit unitConverter = UnitsConverter.GetStressConverter();
            sceneLegend = TenzorPresenter2D.GetTenzorLegend(minTension, maxPressure, unitConverter, Resource.PRESSURE + "(+)" + " " + unitConverter.GetShortLabel() + "\n" + Resource.TENSION + "(-)" + " " + unitConverter.GetShortLabel(), "", false, -0.005, 16, false);

            // The von Mises overlay is drawn only if at least one case ran with the connection
            // steel check service version, compared ignoring case.
            if (calcCases.Select(a => a.ServiceVersion).Contains(DRCalculatorServiceConstants.CONNECTION_STEEL_CHECK_SERVICE_VERSION, StringComparer.OrdinalIgnoreCase))
            {
                DRResult2DPresenter.DrawDesignVerticesVonMises(scene, model, result, parts, true, true, matrix, onlyCheckedParts);
            }
        }

        /// <summary>
        /// Gets points of tenzors
        /// results of all calculation cases are merged, for each element the maximal tension and the maximal pressure is taken, all tenzors will be presented in one presenter
        /// </summary>
        /// <param name="calcCases">calculationCases</param>
        /// <param name="maxTenzor">out maximal size used for drawing</param>
        /// <param name="limitTensionValue">limit tenzor value for drawing</param>
        /// <param name="limitPressureValue">limit tenzor value for drawing</param>
        /// <param name="result"></param>
        /// <param name="parts"></param>
        /// <param name="matrix"></param>
        /// <returns></returns>
        private static IList<KeyValuePair<Point, IList<TenzorData>>> ComputeStressPoints(DRDResultLinear result,
            IList<MemberPart2D> parts, IList<DRCalcCase> calcCases, System.Windows.Media.Matrix matrix, double limitPressureValue, double limitTensionValue, out double maxTenzor)
        {
            // NaN marks that no size has been taken yet; the first plotted element replaces it
            // instead of entering Math.Max.
            maxTenzor = double.NaN;
            var vertices = result.Model.Vertices;
            // convert vertices into objects
            var points = vertices.ToDictionary(vertice => vertice.Id, vertice => (IPoint3D)vertice);

            // results of all parts for each calculation case
            List<List<ResultElement2D>> allResultAllcases = new List<List<ResultElement2D>>();
            // The per-case lists are created only while handling the first part, one list per
            // calculation case. With no parts the outer list stays empty and the method returns no
            // points.
            bool first = true;
            foreach (var part in parts)
            {
                // One element list per calculation case, in the order of calcCases, so
                // partResults[i] belongs to calcCases[i].
                var partResults = calcCases.Select(calcCase => result.GetResultElements2D(part, calcCase.Id)).ToList();
                // A part is added either for all cases or for none, which keeps the per-case lists
                // the same length.
                bool allCasesHaveResults = partResults.All(elements => elements != null);
                for (int i = 0; i < calcCases.Count; i++)
                {
                    if (first == true)
                    {
                        allResultAllcases.Add(new List<ResultElement2D>());
                    }

                    var resultElements = partResults[i];
                    if (allCasesHaveResults)
                    {
                        allResultAllcases[i].AddRange(resultElements);
                    }
                }

                first = false;
            }

            IList<KeyValuePair<Point, IList<TenzorData>>> dados = new List<KeyValuePair<Point, IList<TenzorData>>>();
            if (allResultAllcases.Count == 0)
            {
                return dados;
            }

            // Elements are matched across cases by index n, so every case must list the same
            // elements in the same order; a part whose results came back null in any case is left
            // out of every case. Element positions are taken from the first case.
            for (int n = 0; n < allResultAllcases[0].Count; n++)
            {
                // la only supplies the element whose centre is used; the stress values come from
                // every case.
                ResultElement2D la = allResultAllcases[0][n];
                // x ends as the node values with the largest positive Compute(), and y as those
                // with the most negative Compute2(). Both are searched over all nodes of this
                // element in all cases, and either stays null if no node qualifies.
                MainValues x = null;
                MainValues y = null;
                for (int i = 0; i < allResultAllcases.Count; i++)
                {
                    foreach (ResultElement2DNode node in allResultAllcases[i][n].Nodes)
                    {
                        var computedMainValues = new MainValues(node[0], node[1], node[2]);
                        // The 1e-10 tolerance keeps values that are zero up to rounding from
                        // counting as tension.
                        if (MathNET.Numerics.IsGreater(computedMainValues.Compute(), 0.0f, 1e-10f) == true)
                        {
                            // The comparison is strict, so on a tie the first node found, in case
                            // order, is kept.
                            if (x == null || MathNET.Numerics.IsGreater(computedMainValues.Compute(), x.Compute(), 1e-10f) == true)
                            {
                                x = computedMainValues;
                            }
                        }

                        if (MathNET.Numerics.IsLess(computedMainValues.Compute2(), 0.0f, 1e-10f) == true)
                        {
                            // An equal or weaker Compute2() keeps the existing y, again favouring
                            // the earliest node.
                            if (y != null && MathNET.Numerics.IsLess(computedMainValues.Compute2(), y.Compute2(), 1e-10f) == false)
                            {
                                continue;
                            }

                            y = computedMainValues;
                        }
                    }
                }

                if (x != null)
                {
                    // The limit is compared against the signed value, so only tension above
                    // limitTensionValue is drawn.
                    if (x.Compute() > limitTensionValue)
                    {
                        Point p = default(Point);
                        // GetElementCenter writes the centre into p; the first item of its result
                        // is what feeds maxTenzor.
                        var sizes = GetElementCenter(la.Element, result.Model.Elements, points, ref p);
                        if (!matrix.IsIdentity)
                        {
                            p = matrix.Transform(p);
                        }

                        // maxTenzor ends as the largest of these sizes over all plotted entries.
                        if (double.IsNaN(maxTenzor))
                        {
                            maxTenzor = sizes.Item1;
                        }
                        else
                        {
                            maxTenzor = Math.Max(maxTenzor, sizes.Item1);
                        }

                        var data = new List<TenzorData>();
                        // Each point carries a single entry whose value is the negated magnitude
                        // for tension and whose direction is the principal vector.
                        data.Add(new TenzorData(x.MainV1, -(double)Math.Abs(x.Compute())));
                        dados.Add(new System.Collections.Generic.KeyValuePair<Point, System.Collections.Generic.IList<TenzorData>>(p, data));
                    }

                    // Without any node having a negative Compute2(), the pressure side falls back
                    // to x's own Compute2().
                    if (y == null)
                    {
                        // Pressure is drawn only below -limitPressureValue; with a limit of 1, a
                        // Compute2() of -0.5 is skipped and -7 is drawn.
                        if (x.Compute2() < -limitPressureValue)
                        {
                            Point p = default(Point);
                            var sizes = GetElementCenter(la.Element, result.Model.Elements, points, ref p);
                            if (!matrix.IsIdentity)
                            {
                                p = matrix.Transform(p);
                            }

                            if (double.IsNaN(maxTenzor))
                            {
                                maxTenzor = sizes.Item1;
                            }
                            else
                            {
                                maxTenzor = Math.Max(maxTenzor, sizes.Item1);
                            }

                            var data = new List<TenzorData>();
                            // Pressure entries are stored positive along MainV2, the opposite sign
                            // of tension entries.
                            data.Add(new TenzorData(x.MainV2, (double)Math.Abs(x.Compute2())));
                            dados.Add(new System.Collections.Generic.KeyValuePair<Point, System.Collections.Generic.IList<TenzorData>>(p, data));
                        }
                    }
                }

                // Example: case A gives Compute() 5 and Compute2() -2, and case B gives 3 and -7.
                // Then x comes from A and y from B, and with limits of 1 the element yields a
                // tension entry of -5 and a pressure entry of 7.
                if (y != null)
                {
                    // Tension is taken from y only when no node gave x, so one element never gets
                    // two tension entries.
                    if (x == null && y.Compute() > limitTensionValue)
                    {
                        Point p = default(Point);
                        var sizes = GetElementCenter(la.Element, result.Model.Elements, points, ref p);
                        if (!matrix.IsIdentity)
                        {
                            p = matrix.Transform(p);
                        }

                        if (double.IsNaN(maxTenzor))
                        {
                            maxTenzor = sizes.Item1;
                        }
                        else
                        {
                            maxTenzor = Math.Max(maxTenzor, sizes.Item1);
                        }

                        var data = new List<TenzorData>();
                        data.Add(new TenzorData(y.MainV1, -(double)Math.Abs(y.Compute())));
                        dados.Add(new System.Collections.Generic.KeyValuePair<Point, System.Collections.Generic.IList<TenzorData>>(p, data));
                    }

                    // This pressure check uses y's Compute2(), which is already below zero.
                    if (y.Compute2() < -limitPressureValue)
                    {
                        Point p = default(Point);
                        var sizes = GetElementCenter(la.Element, result.Model.Elements, points, ref p);
                        if (!matrix.IsIdentity)
                        {
                            p = matrix.Transform(p);
                        }

                        if (double.IsNaN(maxTenzor))
                        {
                            maxTenzor = sizes.Item1;
                        }
                        else
                        {
                            maxTenzor = Math.Max(maxTenzor, sizes.Item1);
                        }

                        var data = new List<TenzorData>();
                        data.Add(new TenzorData(y.MainV2, (double)Math.Abs(y.Compute2())));
                        dados.Add(new System.Collections.Generic.KeyValuePair<Point, System.Collections.Generic.IList<TenzorData>>(p, data));
                    }
                }
            }

            // The list can hold two entries at the same point for one element, one for tension and
            // one for pressure.
            return dados;
        }
    }
}

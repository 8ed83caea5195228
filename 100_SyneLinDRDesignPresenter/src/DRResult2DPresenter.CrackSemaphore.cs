/*
 * Colors the finite elements of 2D scenes by a crack measure and returns a matching legend scene.
 * For each selected member part it derives a reference strain from the part's concrete material
 * diagram, takes the part's per-element crack results for one increment, and stores per-vertex
 * values for each element in every scene showing that part. The smallest reference strain over all
 * parts sets the band limits, so the bands are built only after the part loop ends. Point
 * coordinates are optionally passed through a 2D matrix before each scene is colored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.SceneDrw2D;
using System.Windows.Media;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;



namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {

        /// <summary>
        /// A part shown in several scenes is processed once, and its elements are added to each
        /// scene holding it; sceneLegend stays null when the method returns early.
        /// </summary>
        public static void DrawCrackSemaphore(
            IDictionary<Scene2D, IList<MemberPart2D>> scenes,
            double upperLimitSatisfyCheck,
            IDRModel2D model,
            IDRDResultNonLinear result,
            Matrix matrix,
            int increment,
            bool onlyCheckedParts,
            out Scene2D sceneLegend
            )
        {
            // An increment of -1 is replaced by 1000 before it reaches CrackSemaphores2D.
            if (increment == -1)
            {
                increment = 1000;
            }
            sceneLegend = null;

            if (scenes == null)
                return;

            // Distinct keeps a part listed in several scenes from being processed more than once.
            var parts =
                scenes.SelectMany(kv => kv.Value).Distinct();

            // ToList materializes the filtered sequence so the query is not re-evaluated during
            // the loop.
            if (onlyCheckedParts)
            {
                parts = parts.Where(p => p.Checked).ToList();
            }

            if (model == null ||
                parts == null ||
                result == null)
                return;

            // Both collections get one entry per scene before the loop, so the later indexing by
            // scene key always finds an entry.
            var elements2Scenes = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();
            // Per scene, maps element number to the vertex values used for coloring.
            var scene2D2ElemsDifferentColors = new List<Tuple<Scene2D, Dictionary<int, ElementValuesBase>>>();

            foreach (var kv in scenes)
            {
                elements2Scenes.Add(kv.Key, new List<IAnalysisElemBase>());
                scene2D2ElemsDifferentColors.Add(
                    Tuple.Create(
                        kv.Key,
                        new Dictionary<int, ElementValuesBase>()));
            }


            var isoBands = new List<Isoband>();
            // min starts at positive infinity and only drops for parts that have a matching
            // concrete diagram; max is recomputed from min after the loop.
            var min = double.PositiveInfinity;
            var max = double.PositiveInfinity;

            foreach (var part in parts)
            {
                var increment1 = part;

                // The diagram is matched by the part's analysis number; a part without one is
                // skipped entirely and contributes no elements.
                var materialDiagramConcrete = result.MaterialDiagrams.OfType<MaterialDiagramConcreteULS>().FirstOrDefault(p => p.AnalysisNumberMember == increment1.AnalysisNumber);

                if (materialDiagramConcrete != null)
                {
                    var s = materialDiagramConcrete.Map(0).maxStrain2*100;

                    if (materialDiagramConcrete != null)
                    {
                        var m = materialDiagramConcrete;
                        // s ends as ConcreteTension / (ModulusOfConctreteElasticity * 10); for
                        // example 3 / (30000 * 10) gives 1e-5.
                        s = m.ConcreteTension / (m.ModulusOfConctreteElasticity * 10);
                    }

                    // Only the smallest s over all parts is kept and later used as a band limit.
                    min = Math.Min(min, s);
                    var list =
                        result.CrackSemaphores2D(part, increment);
                    // Each scene whose part list contains this part receives the part's elements.
                    var scene2Ds =  
                        scenes
                        .Where(p => p.Value.Contains(part));
                    var ret = new HashSet<ResultElement2DNode>();
                    foreach (var rs2D in list)
                    {
                        foreach (var kv in scene2Ds)
                        {
                            elements2Scenes[kv.Key].Add(rs2D.Element);
                        }
                        var d = 0d;
                        // d ends as the length of components 5 to 7 of the last node coordinate
                        // visited, and that single value is written to every vertex of the element
                        // below.
                        foreach (var kv in rs2D.Coords.Where(p => !ret.Contains(p)))
                        {
                            d = Math.Sqrt(kv.Crd[5] * kv.Crd[5] + kv.Crd[6] * kv.Crd[6] + kv.Crd[7] * kv.Crd[7]);
                        }
                        
                        ElementValuesBase elemValue2Use = null;
                        var femElement2D = rs2D.Element as IFemElement2D;
                        if (femElement2D != null)
                        {
                            // Quad values are addressed by corner: the node number is compared
                            // with the element's four corner vertices to pick slot 0 to 3.
                            elemValue2Use = new ElementQuadValues();
                            for (var iCoord = 0 ; iCoord < rs2D.Coords.Count ; iCoord++)
                            {
                                var pos = rs2D.Coords[iCoord].Number;
                                var quad = 0;

                                // A node matching none of the corners keeps slot 0.
                                if (femElement2D.LeftTopVertex == pos)
                                {
                                    quad = 0;
                                }
                                else if (femElement2D.LeftBotVertex == pos)
                                {
                                    quad = 1;
                                }
                                else if (femElement2D.RightBotVertex == pos)
                                {
                                    quad = 2;
                                }
                                else if (femElement2D.RightTopVertex == pos)
                                {
                                    quad = 3;
                                }
                                elemValue2Use.SetValues(quad, (float) d);
                                
                            }
                        }
                        else if (rs2D.Element is IFemElement2DPoly)
                        {
                            // Polygon values are sized for Count - 1 slots; the first coordinate
                            // goes to the single-argument SetValues overload and coordinate i to
                            // slot i - 1.
                            elemValue2Use = new ElementPolyValues(rs2D.Coords.Count - 1);
                            for (var i = 0; i < rs2D.Coords.Count; i++)
                            {
                                var pos = rs2D.Coords[i].Number;
                                if (i == 0)
                                {
                                    (elemValue2Use as ElementPolyValues).SetValues((float) d);
                                }
                                else
                                {
                                    elemValue2Use.SetValues(i - 1, (float) d);
                                }

                            }
                        }

                        // Elements of any other type arrive here with a null value, which is
                        // stored as is.
                        foreach (var keyValues in scene2D2ElemsDifferentColors)
                        {
                            if (!elements2Scenes[keyValues.Item1].Contains(rs2D.Element))
                                continue;
                            // When the same element number shows up again, the first stored value
                            // is kept.
                            if (keyValues.Item2.ContainsKey(rs2D.Element.Number))
                                continue;
                            keyValues.Item2[rs2D.Element.Number] = elemValue2Use;
                        }
                        
                    }
                    
                }

            }
            // Example: upperLimitSatisfyCheck 1.0 gives a factor of 10, so min 1e-5 gives max
            // 1e-4.
            var upperLimitParticalSafetyCheck = upperLimitSatisfyCheck*10;
            max = min*upperLimitParticalSafetyCheck;

            {
                // The bands cover the whole real line in order: black up to 0, green from 0 to
                // min, forest green from min to max, red from max upward.
                var iso = new Isoband(1);
                iso.Color = Colors.Black; // crack
                iso.FromValue = double.NegativeInfinity;
                iso.ToValue = 0d;
                isoBands.Add(iso);
            }
            {
                var iso = new Isoband(2);
                iso.Color = Colors.Green;
                iso.FromValue = 0d;
                iso.ToValue = min;
                isoBands.Add(iso);
            }
            var isoIndex = 3;
            // The middle band is left out when min and max agree within 1e-10, and red then takes
            // index 3 instead of 4.
            if (!min.Approximate(max, 1e-10))
            {
                var iso = new Isoband(isoIndex++);
                iso.Color = Colors.ForestGreen;
                iso.FromValue = min;
                iso.ToValue = max;
                isoBands.Add(iso);
            }
            {
                var iso = new Isoband(isoIndex);
                iso.Color = Colors.Red;
                iso.FromValue = max;
                iso.ToValue = double.PositiveInfinity;
                isoBands.Add(iso);
            }
            
            
            IDictionary<int, IPoint3D> dUDx = null;
            IDictionary<int, IPoint3D> uDx = null;

            // With an identity matrix the model's point dictionary and vertex coordinates keyed by
            // Number are used; otherwise both maps are rebuilt keyed by Id.
            if (matrix.IsIdentity)
            {
                uDx = result.AnalysisModel.PointsDictionary;
                dUDx = result.AnalysisModel.Vertexs.ToDictionary(p => p.Number, p => p.Coordinate);
            }
            else
            {
                // Only X and Y are transformed; Z is copied unchanged.
                Func<IPoint3D, IPoint3D> trans = p =>
                {
                    var transformed = matrix.Transform(new System.Windows.Point(p.X, p.Y));
                    return new Point3D(transformed.X, transformed.Y, p.Z);
                };
                uDx =
                    result.AnalysisModel.Points.ToDictionary<IPoint3D, int, IPoint3D>(p => p.Id, trans);
                dUDx =
                    result.AnalysisModel.Vertexs.ToDictionary<IPoint3D, int, IPoint3D>(p => p.Id, trans);
            }
            // Every scene is colored with the same bands but only with its own element list and
            // value map.
            foreach (var kv in scene2D2ElemsDifferentColors)
            {
                CrackIsoband.Coloring(isoBands, kv.Item1, uDx, dUDx, elements2Scenes[kv.Item1], kv.Item2, 1.0);
            }

            // The legend is built from the final band list, with a strain unit converter for its
            // labels.
            var rangeUnit = new StrainConverter();

            sceneLegend =
                isoBands.GetSceneLegend(
                    rangeUnit,
                    string.Empty,
                    string.Format(
                        string.Empty,
                        rangeUnit.Convert(1d, typeof(string), string.Empty, null))
                    , -1 / 200.0
                    , false
                    );

        }
    
    }
}

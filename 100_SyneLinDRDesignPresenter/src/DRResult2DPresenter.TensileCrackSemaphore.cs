/*
 * Colours 2D concrete member parts by a per-node crack value from a non-linear result and draws
 * the result as continuous iso-bands in each scene. DrawCrackSemaphore2 collects the distinct
 * parts of all scenes and reads each part's concrete ULS diagram. It asks the result for
 * per-element node values, groups them by scene and element ID, and derives the band limits from
 * the diagrams. It then maps the geometric model's points, through the matrix when that matrix
 * isn't identity, and draws one iso mesh per scene with a shared band list.
 */
using CI.GraphicModel.Mesh;
using AnalysisModel;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign;
using CI.SceneDrw2D;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.GraphicModel.Strategy;
using System.Windows.Media;
using D = SyneLin.DRDesign;
using System;
using CI.GraphicModel.Strategy.RegionStrategy;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        /// <summary>
        /// sceneLegend is always set to null, including on the early returns. The increment -1 is
        /// turned into 1000 before the result is asked for element values.
        /// </summary>
        public static void DrawCrackSemaphore2(IDictionary<Scene2D, IList<MemberPart2D>> scenes, double upperLimitSatisfyCheck, IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment, bool onlyCheckedParts, out Scene2D sceneLegend)
        {
            if (increment == -1) increment = 1000;
            sceneLegend = null;
            if (scenes == null) return;

            // Distinct stops a part that appears in several scenes from being processed twice.
            // Scene membership is worked out again per element further down.
            var parts = scenes.SelectMany(s => s.Value).Distinct();
            IEnumerable<MemberPart2D> parts2;
            if (onlyCheckedParts)
                parts2 = parts.Where(p => p.DrawingElement != D.DrawingBeamType.NotDraw).ToList();
            else
                parts2 = parts;
            if (model == null || parts2 == null)
                return;
            if (result == null)
                return;
            // Per scene, this holds the analysis elements drawn in it. The matching entry of
            // faceMeshElementValuesList maps element ID to node values for the same scene.
            IDictionary<Scene2D, IList<AnalysisModel.IAnalysisElemBase>> meshElements = new Dictionary<Scene2D, IList<AnalysisModel.IAnalysisElemBase>>();

            // Relación escena-Elem
            var faceMeshElementValuesList = new List<Tuple<Scene2D, Dictionary<int, ElementValuesBase>>>();
            foreach (KeyValuePair<Scene2D, IList<MemberPart2D>> scene in scenes)
            {
                meshElements.Add(scene.Key, new List<AnalysisModel.IAnalysisElemBase>());

                faceMeshElementValuesList.Add(new Tuple<Scene2D, Dictionary<int, ElementValuesBase>>(scene.Key,
                    new Dictionary<int, ElementValuesBase>()));
            }

            // Create isolines.
            var iso = new List<Isoband>();
            // These start at positive infinity. If no part has a ULS concrete diagram, minValue
            // stays infinite, so maxValue and the upper bands are infinite as well.
            var minValue = double.PositiveInfinity;
            var maxValue = double.PositiveInfinity;
            var maxValueStrain = double.PositiveInfinity;

            foreach (var element2 in parts2)
            {
                // Parts whose material has no ULS concrete diagram are skipped entirely: they add
                // no mesh elements and no values.
                var material = result.Model.Materials.OfType<D.MaterialDiagramConcreteULS>().FirstOrDefault(m => m.Material == element2.Material);

                if (material != null)
                {
                    var points = (material as D.MaterialDiagramConcreteULS).GetPoints(0);
                    double percent = points.maxStrain2 * 100;
                    maxValueStrain = points.maxStrain2;
                    if (material != null)
                    {
                        var diagram = material as D.MaterialDiagramConcreteULS;
                        // The value from GetPoints is overwritten here by diagram constants. For
                        // example, initialTraction 3 and elasticModulus 30000 give 3 / 300000 =
                        // 0.00001. minValue keeps the smallest such value over all parts, but
                        // maxValueStrain keeps only the last part's value.
                        percent = diagram.initialTraction / (diagram.elasticModulus * 10);
                        maxValueStrain = diagram.tractionStrain / diagram.elasticModulus;

                    }
                    minValue = Math.Min(minValue, percent);
                    IEnumerable<ResultElement2D> elements = result.GetElementPercents(element2, increment);
                    // These are the scenes holding any part with the same analysis element, so an
                    // element is registered in every scene that shows it.
                    var allScenes = scenes.Where(s => s.Value.Any(p => p.Element == element2.Element));
                    HashSet<ResultElement2DNode> stopNodeLookup = new HashSet<ResultElement2DNode>();
                    foreach (var element in elements)
                    {
                        foreach (var scene in allScenes)
                        {
                            meshElements[scene.Key].Add(element.Element);
                        }
                        // This is declared outside the node loop. A node missing from nodeSatisfy
                        // falls back to the last magnitude computed for this element.
                        double percentSatisfy = 0;
                        var nodeSatisfy = new Dictionary<ResultElement2DNode, double>();
                        // Each node keeps its own magnitude. For example, node values (3, 4, 0) give 5.
                        foreach (var resultNode in element.Nodes)
                        {
                            if (stopNodeLookup.Contains(resultNode))
                                continue;
                            else
                            {
                                percentSatisfy = new CI.Geometry3D.Vector3D(
                                    resultNode.GetValue(NodeResultType.UncrackedConcrete),
                                    resultNode.GetValue(NodeResultType.GroundReduction),
                                    resultNode.GetValue(NodeResultType.SlabReduction)).Magnitude;
                                nodeSatisfy[resultNode] = percentSatisfy;
                            }
                        }
                        ElementValuesBase values = null;

                        // Quad elements place each value by matching the node ID against the
                        // element's four node IDs. A node matching none of them is put at position
                        // 0.
                        var femElement = element.Element as IFemElement2D;
                        if (femElement != null)
                        {
                            values = new ElementQuadValues();
                            for (int index = 0; index < element.Nodes.Count; index++)
                            {
                                var nodeId = element.Nodes[index].ID;
                                double nodeValue;
                                if (!nodeSatisfy.TryGetValue(element.Nodes[index], out nodeValue)) nodeValue = percentSatisfy;
                                var position = 0;
                                if (femElement.Node1Id == nodeId)
                                    position = 0;
                                else if (femElement.Node2Id == nodeId)
                                    position = 1;
                                else if (femElement.Node3Id == nodeId)
                                    position = 2;
                                else if (femElement.Node4Id == nodeId)
                                    position = 3;

                                values.AddValue(position, new NodeValue(nodeId, nodeValue));
                            }
                        }
                        else if (element.Element is IFemElement2DPoly)
                        {
                            // The first result node is taken as the polygon centre. The rest fill
                            // slots 0 to Count-2, so the capacity is Count-1. An element of
                            // neither kind stores null values.
                            values = new ElementPolyValues(element.Nodes.Count - 1);
                            for (int index = 0; index < element.Nodes.Count; index++)
                            {
                                var nodeId = element.Nodes[index].ID;
                                double nodeValue;
                                if (!nodeSatisfy.TryGetValue(element.Nodes[index], out nodeValue)) nodeValue = percentSatisfy;

                                if (index == 0)
                                {
                                    (values as ElementPolyValues).SetCenterValue(new NodeValue(nodeId, nodeValue));
                                }
                                else
                                    values.AddValue(index - 1, new PolyNodeValue(nodeId, nodeValue));
                            }
                        }
                        foreach (var elem in faceMeshElementValuesList)
                        {
                            if (meshElements[elem.Item1].Contains(element.Element))
                            {
                                // The first values stored for an element ID win. A later result
                                // for the same element in the same scene is ignored.
                                if (!elem.Item2.ContainsKey(element.Element.ID))
                                {
                                    elem.Item2.Add(element.Element.ID, values);
                                }
                            }
                        }
                    }
                }
            }

            // The band between the diagram strain and the red band spans ten times the smallest
            // per-part value. For example, 0.00001 gives a red threshold of 0.0001.
            maxValue = minValue * 10;

            // The bands run black below 0, green from 0, orange from maxValueStrain, and red from
            // maxValue. Each Step is set alongside its lower limit.
            var ibLegend = new Isoband(1)
            {
                LowerLimitColor = Color.FromArgb(0xFF, 0x00, 0x00, 0x00),
                LowerLimit = double.NegativeInfinity,
                Step = 0,
            };
            iso.Add(ibLegend);

            ibLegend = new Isoband(2)
            {
                LowerLimitColor = Color.FromArgb(0xFF, 0x00, 0xAA, 0x00),
                LowerLimit = 0,
                Step = maxValueStrain,
            };
            iso.Add(ibLegend);

            int indexIso = 3;
            ibLegend = new Isoband(indexIso++)
            {
                LowerLimitColor = Color.FromArgb(0xFF, 0xFF, 0xAA, 0x00),
                LowerLimit = maxValueStrain,
                Step = maxValue,
            };
            iso.Add(ibLegend);

            // When the analysis stopped on an SLS strain limit, the red band gets a step of 0.04.
            // A darker red band is then added from 0.04 upward.
            bool isSLSBreak = result.StopReason == StopReasonType.MaxStrainSLS
                || result.StopReason == StopReasonType.MinStrainSLS;

            ibLegend = new Isoband(indexIso)
            {
                LowerLimitColor = Color.FromArgb(0xFF, 0xFF, 0x00, 0x00),
                LowerLimit = maxValue,
                Step = isSLSBreak ? 0.04 : double.PositiveInfinity,
            };
            iso.Add(ibLegend);
            if (isSLSBreak)
            {
                // This reuses indexIso, so the darker red band shares its index with the red band
                // before it.
                ibLegend = new Isoband(indexIso)
                {
                    LowerLimitColor = Color.FromArgb(0xFF, 0xAA, 0x00, 0x00),
                    LowerLimit = 0.04,
                    Step = double.PositiveInfinity,
                };
                iso.Add(ibLegend);
            }

            IDictionary<int, CI.Geometry3D.IPoint3D> originPoints = null;
            IDictionary<int, CI.Geometry3D.IPoint3D> mapPoints = null;
            // With an identity matrix, the model's points are used as stored. Otherwise every
            // point and vertex is transformed in X and Y, and Z is set to 0. Both dictionaries are
            // keyed by point ID for the drawing call.
            if (matrix.IsIdentity)
            {
                originPoints = result.GetGeometricModel().OriginPoints;
                mapPoints = result.GetGeometricModel().Vertices.ToDictionary(p => p.ID, p => (CI.Geometry3D.IPoint3D)p.Position);
            }
            else
            {
                Func<CI.Geometry3D.IPoint3D, CI.Geometry3D.IPoint3D> mapFunction = (p) =>
                {
                    System.Windows.Point point = matrix.Transform(new System.Windows.Point(p.X, p.Y));
                    return new CI.Geometry3D.Point3D(point.X, point.Y, 0);
                };

                originPoints = ((IEnumerable<CI.Geometry3D.IPoint3D>)result.GetGeometricModel().Points).ToDictionary(p => p.Id, mapFunction);
                mapPoints = ((IEnumerable<CI.Geometry3D.IPoint3D>)result.GetGeometricModel().Vertices).ToDictionary(p => p.Id, mapFunction);
            }

            foreach (var value in faceMeshElementValuesList)
            {
                // Each scene is drawn with the same band list. It gets only its own elements and
                // the values collected for them.
                DRDrawUtility.DrawIsoMeshTypeContinuousMatrix(iso, value.Item1, originPoints, mapPoints, meshElements[value.Item1], value.Item2, 1);
            }
        }
    }
}

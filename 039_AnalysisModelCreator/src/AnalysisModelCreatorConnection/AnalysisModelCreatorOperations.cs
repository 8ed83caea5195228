/*
 * Spreads line loads along section lines onto the finite-element nodes of plate meshes and returns
 * the resulting per-node forces. Both public methods take a plate's 2D elements from the analysis
 * model, turn their coordinates into mesh nodes in the plate's working plane, and build a
 * temporary model with CreateAnalysisModel. They go on only when that model's boundary edge
 * provider returns Ok. For each section they create free loads, read them back as node forces,
 * then remove them so the same load indices are free again. The shared dispatch is reset before
 * use, and each temporary model is disposed at the end.
 */
using AnalysisModel;
using AnalysisModel.SetOperations;
using AnalysisModelCreator;
using GALVENO;
using CI.Geometry3D;
using IdeaMesher;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreatorConnection
{
    public static partial class AnalysisModelCreatorOperations
    {
        /// <summary>
        /// Gets the node weight on section line.
        /// </summary>
        /// <param name="analysisModel">Analysis model.</param>
        /// <param name="plate">The plate.</param>
        /// <param name="closeArcs">The close arcs.</param>
        /// <param name="sectionLine">The section line.</param>
        /// <param name="size">The size.</param>
        /// <returns>Node forces for each segment of the section line.</returns>
        public static IDictionary<ISegment3D, IList<ForceInNode>> GetNodeWeightSection(IAnalysisModel analysisModel, IPlate plate, IList<IPlate> closeArcs, IPolyLine3D sectionLine, double size)
        {
            // A plate with no entry in Elements2D yields an empty dictionary, and segments of
            // 0.0001 length or less get no entry.
            IDictionary<ISegment3D, IList<ForceInNode>> ret = new Dictionary<ISegment3D, IList<ForceInNode>>();
            ConnectionAnalysisDispatch dispatch = ConnectionAnalysisDispatch.Instance;
            ConnectionAnalysisDispatch.Reset();
            IList<IFemElement2D> finElements;
            if (analysisModel.Elements2D.TryGetValue(plate.EntityNo, out finElements))
            {
                // ToList copies the element list, so the elements of close arcs appended later do
                // not change the model's own list.
                var finNodes = finElements.ToList();
                var coordinates = GetCoordinates(finNodes, analysisModel);
                var linear = GetLinear(sectionLine, size);
                var meshNodes = dispatch.GetMeshNodes(coordinates, plate.GlobalWorkingPlane);
                // Each close arc that has elements is projected into the main plate's working
                // plane and merged in, so one model covers the plate and its arcs; arcs without
                // elements are skipped.
                foreach (var arc in closeArcs)
                {
                    IList<IFemElement2D> closeFinElements;
                    if (analysisModel.Elements2D.TryGetValue(arc.EntityNo, out closeFinElements))
                    {
                        var cc = GetCoordinates(closeFinElements, analysisModel);
                        var arcNodes = dispatch.GetMeshNodes(cc, plate.GlobalWorkingPlane);
                        AddNewNodesAndElements(meshNodes, finNodes, arcNodes, closeFinElements);
                    }

                }


                var res = CreateAnalysisModel(meshNodes, finNodes, 2);
                if (res.TryGetBoundaryEdgeProvider() == ResultStatus.Ok)
                {
                    foreach (var segment in linear.Segments)
                    {
                        // Skipping near-zero segments also keeps the reciprocal length below
                        // finite.
                        if (GeomOperation.GetLength(segment) > 0.0001)
                        {
                            var p1 = plate.GlobalWorkingPlane.ConvertGlobalPointTo2D(segment.StartPoint);
                            var p2 = plate.GlobalWorkingPlane.ConvertGlobalPointTo2D(segment.EndPoint);

                            // The intensity is the reciprocal of the length, so intensity times
                            // length is 1; a 0.5 long segment gets 2.0 at both ends.
                            double edgeL = 1.0 / GeomOperation.GetLength(segment);
                            res.CreateFreeLoad(p1, p2, edgeL, edgeL, 0);


                            var load1 = res.GetFreeLoad(0, 1e-06);

                            // A signed total under 0.1, for example 0.05 or a negative sum, sets
                            // every value of this segment to 0 while still keeping its entry.
                            if (SumForces(load1) < 0.1)
                            {
                                ZeroForces(load1);
                            }

                            // Dictionary.Add throws if the same segment object occurs twice.
                            ret.Add(segment, load1);

                            // Removing load 0 lets the next segment reuse index 0.
                            res.RemoveFreeLoad(0);
                        }
                    }
                }
                // The model is disposed whether or not the boundary edge provider was available.
                res.Dispose();

            }
            return ret;
        }

        /// <summary>
        /// Zeroes the free loads.
        /// </summary>
        /// <param name="freeLoad">The free load.</param>
        private static void ZeroForces(IList<ForceInNode> freeLoad)
        {
            // Values are changed in place on the same ForceInNode objects that the caller stores.
            foreach (var load in freeLoad)
            {
                load.Value = 0;
            }
        }

        /// <summary>
        /// Gets the size of the free load.
        /// </summary>
        /// <param name="freeLoad">The free load.</param>
        /// <returns>System.Double.</returns>
        private static double SumForces(IList<ForceInNode> freeLoad)
        {
            // The sum is signed, and an empty list gives 0, which falls under the caller's 0.1
            // threshold.
            double sum = 0;
            foreach (var load in freeLoad)
            {
                sum += load.Value;
            }
            return sum;
        }


        /// <summary>
        /// Add close arcs nodes
        /// </summary>
        private static void AddNewNodesAndElements(IList<IPoint3D> meshNodes, IList<IFemElement2D> elem2Ds, IList<IPoint3D> arcNodes, IList<IFemElement2D> closeFinElements)
        {
            // Every point must be a Node, because the as-cast gives null otherwise and reading No
            // then throws. Numbers are collected once, so duplicates within arcNodes themselves
            // are not filtered.
            var nodes = meshNodes.Select(o => (o as Node).No).ToList();
            foreach (var p in arcNodes)
            {
                if (!(nodes.Contains((p as Node).No)))
                {
                    meshNodes.Add(p);
                }
            }
            elem2Ds.AddRange(closeFinElements);
        }

        /// <summary>
        /// Gets the node weight section.
        /// </summary>
        /// <param name="analysisModel">Analysis model.</param>
        /// <param name="beam">The beam.</param>
        /// <param name="absPositions">The absolute positions of the sections.</param>
        /// <returns>Node forces of each section, grouped by plate.</returns>
        public static IDictionary<int, IList<IList<ForceInNode>>> GetNodeWeightSection(IAnalysisModel analysisModel, IConnectedBeam beam, IEnumerable<double> absPositions)
        {
            // Keyed by plate EntityNo; each list holds one entry per position, in the order of
            // absPositions.
            IDictionary<int, IList<IList<ForceInNode>>> ret = new Dictionary<int, IList<IList<ForceInNode>>>();
            ConnectionAnalysisDispatch dispatch = ConnectionAnalysisDispatch.Instance;
            ConnectionAnalysisDispatch.Reset();

            foreach (var beamPlate in beam.ConnectedPlates)
            {
                IList<IFemElement2D> finElements;
                if (analysisModel.Elements2D.TryGetValue(beamPlate.Value.EntityNo, out finElements))
                {
                    var groupNodes = new List<IList<ForceInNode>>();
                    // The key is added before the provider check, so a plate whose provider fails
                    // still appears, with an empty group.
                    ret.Add(beamPlate.Value.EntityNo, groupNodes);
                    var coordinates = GetCoordinates(finElements, analysisModel);
                    var geometry = new Polygon3D(beamPlate.Value.Region.Outline);
                    var meshNodes = dispatch.GetMeshNodes(coordinates, beamPlate.Value.GlobalWorkingPlane);
                    var res = CreateAnalysisModel(meshNodes, finElements, 2);
                    if (res.TryGetBoundaryEdgeProvider() == ResultStatus.Ok)
                    {
                        foreach (var absPos in absPositions)
                        {

                            // A fresh matrix is built per position; its translation is then moved
                            // to the transformed position point, giving the origin of the cutting
                            // plane.
                            var localpositionTrans = new Matrix44(beam.GlobalToLocal());
                            var localpos = localpositionTrans.Transform(BaseElement.Get3DPoint(absPos, 0, 0));

                            localpositionTrans.SetTranslation(localpos);
                            // The plate outline is cut by a plane through that origin whose normal
                            // is the matrix X axis; only the first resulting segment is used.
                            var edgeSegments = geometry.Intersect(new Plane3D(new Point3D(localpositionTrans.Origin), new Vector3D(localpositionTrans.AxisX)));
                            if (edgeSegments.Count > 0)
                            {
                                var line = edgeSegments.FirstOrDefault();

                                var g1 = new Point3D(beamPlate.Value.GlobalWorkingPlane.ConvertGlobalPointTo2D(line.P1));

                                // This takes P2 of the same first segment as line, so g1 and g2
                                // are its two ends.
                                var g2 = new Point3D(beamPlate.Value.GlobalWorkingPlane.ConvertGlobalPointTo2D(edgeSegments.FirstOrDefault().P2));
                                // Load 0 is a constant 1, while loads 1 and 2 vary linearly
                                // between the local X and Y of the segment ends; ends at local X
                                // -0.1 and 0.1 give values from -0.1 to 0.1.
                                double edgeL = 1.0;
                                var localstart = localpositionTrans.Transform(line.P1);
                                var localend = localpositionTrans.Transform(line.P2);

                                res.CreateFreeLoad(g1, g2, edgeL, edgeL, 0);
                                res.CreateFreeLoad(g1, g2, localstart.X, localend.X, 1);
                                res.CreateFreeLoad(g1, g2, localstart.Y, localend.Y, 2);
                                var freeLoad1 = res.GetFreeLoad(0, 1e-06);
                                var freeLoad2 = res.GetFreeLoad(1, 1e-06);
                                var freeLoad3 = res.GetFreeLoad(2, 1e-06);
                                // The three node-force lists read back with a 1e-06 tolerance are
                                // combined into one list for this position.
                                var combI = MergeInternalForces(freeLoad1, freeLoad2, freeLoad3);
                                groupNodes.Add(combI);
                                // All three indices are removed so that the next position can
                                // create loads 0 to 2 again.
                                res.RemoveFreeLoad(0);
                                res.RemoveFreeLoad(1);
                                res.RemoveFreeLoad(2);


                            }
                            else
                            {
                                // An empty list keeps the group aligned with absPositions when the
                                // plane misses the outline.
                                groupNodes.Add(new List<ForceInNode>());
                            }
                        }
                    }
                    // Each plate's model is disposed before the next plate is processed.
                    res.Dispose();

                }
            }

            return ret;
        }
    }
}

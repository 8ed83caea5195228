/*
 * Turns the forces on a plate's plastic weld elements into loads on new nodes, and finds the
 * shell-edge plates that meet a link arc. CollectPlateForces builds a free load from the plate's
 * weld edge elements and walks the parent polyline's segments that carry copy points. It moves
 * each copy point onto the plate plane and hands the forces to a new node, which is recorded in
 * ConnectedElementIds and the adjacency. ProcessLinkArcPlates takes the shell-edge plates next to
 * the arc's first plate in the plate list. It prefers one whose projected outline holds the start
 * point and otherwise takes the nearest one within a distance limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using CI.BasicTypes.Exceptions;
using CI.Geometry3D.BasicTypes.Const;
using CI.Geometry3D;
using CI.Geometry3D.Exceptions;
using AnalysisModel;
using AnalysisModel.Enums;
using PrideZa.Diagnostics;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Applies the eccentricities held in WeldEccentricities to the plastic welds of the given
        /// model.
        /// </summary>
        public void ResSetPlasticWeldsEccentricity(IAnalysisModel analysisModel)
        {
            SetPlasticWeldsEccentricity(analysisModel, WeldEccentricities);
        }
        /// <summary>
        /// Does nothing when the plate has no weld edge elements. Otherwise the free load lives
        /// until the end of the method and is disposed on every exit path.
        /// </summary>
        private void CollectPlateForces(IPolyLine3D parent, IPlate plate, IAnalysisModel analysisModel)
        {
            IList<IFemElement2D> weldMeshFes = null;
            if (ModelHelper.FeObject.GetWeldEdgeFeas(analysisModel, plate, out weldMeshFes))
            {
                IList<IPoint3D> weldMeshFesVertices = GetWeldPointsVertices(analysisModel, weldMeshFes);
                // The weld contour is built in the plate's local contour system, so each point is
                // moved into that system by the inverse of the same matrix before it is tested.
                WelmeVan.AnalysisFreeLoad afl = CreateWeldContour(weldMeshFesVertices, plate.GetContour3DCSLocal()).GetFreeLoad(weldMeshFes, 2);
                // Projection only runs when the free load reports zero area; for any other area
                // the load is just disposed at the end.
                if (afl.GetArea() == 0)
                {
                    foreach (ISegment3D seg in parent.GetSegments())
                    {
                        ISegment3D segment = seg;
                        if (!analysisModel.SegmentWithCopyPoints.Contains(segment))
                        {
                            // A segment that is not stored directly may still match a stored one
                            // that overlaps it. If none does, the whole collection stops, and the
                            // free load is disposed here because the Dispose at the end would be
                            // skipped.
                            segment = FindOverlappingSegment(seg, analysisModel.SegmentWithCopyPoints.Segments);
                            if (segment == null)
                            {
                                afl.Dispose();
                                return;
                            }
                        }
                        IMatrix44 sgmLcs = plate.GetContour3DCSLocal().GetInverse();
                        IList<IPoint3D> projectedPoints = null;

                        if (analysisModel.SegmentWithCopyPoints.IsPointOn(segment, out projectedPoints))
                        {
                            foreach (IPoint3D point in projectedPoints)
                            {
                                IPoint3D transformedPoint = sgmLcs.Transform(point);

                                double d = 1.0;

                                int res = afl.IsPointOnFreeLoad(transformedPoint, d, 2);
                                IList<ForceInNode> forces = afl.GetForces(2, 0.001);
                                if (forces.Any())
                                {

                                    // Zeroing the local Z drops the point onto the plate's contour
                                    // plane, and transforming back gives the global position for
                                    // the new node.
                                    IPoint3D pt = sgmLcs.Transform(point);
                                    pt.Z = 0;
                                    IPoint3D projectedPoint = sgmLcs.TransformBack(pt);
                                    Node projectedNode = CreateProjectedNode(projectedPoint, analysisModel.FeResultLoadCase);

                                    // Only nodes that actually took plastic weld forces are
                                    // recorded as connected and given adjacency entries, but the
                                    // eccentricity below is set either way.
                                    if (SetForcesForPlasticWelds(projectedNode, forces, analysisModel))
                                    {
                                        ConnectedElementIds.Add(projectedNode.Id);
                                        RegisterAdjacency(projectedNode.Id, forces);
                                    }

                                    SetProjectedNodeEccentricityOnSegment(point as Node, projectedNode, analysisModel);
                                }
                                // Runs for every point, whether or not forces were found, so each
                                // point is queried against a reset free load.
                                afl.ResetForces(2);
                            }
                        }
                    }
                }
                afl.Dispose();
            }
        }
        /// <summary>
        /// The plate lists on each side hold the ShellEdge plates that directly follow and precede
        /// Plate1. Every call uses the arc's StartPoint, Plate1's coordinate system and
        /// ParentSegment1.
        /// </summary>
        private void ProcessLinkArcPlates(LinkArcSegnent lae, IAnalysisModel analysisModel)
        {
            IList<IPlate> shellEdgePlate1 = CollectPlatesAfter(lae.Plates, lae.Plate1);
            IList<IPlate> shellEdgePlate2 = CollectPlatesBefore(lae.Plates, lae.Plate1);

            // Each flag is set when that side has a plate whose outline contains the start point.
            bool unchangedShellEdgePlate1 = false;
            bool unchangedShellEdgePlate2 = false;
            IPlate weldEdgePlate;
            if (TryFindIntersectingPlate(shellEdgePlate1, lae.Plate1, lae.StartPoint, out weldEdgePlate))
            {
                ProcessLinkArcPlates(weldEdgePlate, lae.StartPoint, lae.Plate1.GetLcs(), lae.ParentSegment1, analysisModel);
                unchangedShellEdgePlate1 = true;
            }
            if (TryFindIntersectingPlate(shellEdgePlate2, lae.Plate1, lae.StartPoint, out weldEdgePlate))
            {
                ProcessLinkArcPlates(weldEdgePlate, lae.StartPoint, lae.Plate1.GetLcs(), lae.ParentSegment1, analysisModel);
                unchangedShellEdgePlate2 = true;
            }
            // The nearest-plate search is a fallback that runs only when neither side found a
            // containing plate. It then passes the point found on the outline as well.
            if (!unchangedShellEdgePlate1 && !unchangedShellEdgePlate2)
            {
                IPoint3D pt1;
                IPoint3D pt2;
                if (TryFindNearestPlate(shellEdgePlate1, lae.Plate1, lae.StartPoint, out weldEdgePlate, out pt1))
                {
                    ProcessLinkArcPlates(weldEdgePlate, lae.StartPoint, pt1, lae.Plate1.GetLcs(), lae.ParentSegment1, analysisModel);
                }
                if (TryFindNearestPlate(shellEdgePlate2, lae.Plate1, lae.StartPoint, out weldEdgePlate, out pt2))
                {
                    ProcessLinkArcPlates(weldEdgePlate, lae.StartPoint, pt2, lae.Plate1.GetLcs(), lae.ParentSegment1, analysisModel);
                }
            }
        }

        /// <summary>
        /// Returns the plate whose projected outline has a point closest to the given point. Only
        /// segments where both the parameter lookup and the point lookup succeed are measured.
        /// </summary>
        private bool TryFindNearestPlate(IList<IPlate> shellEdgePlates, IPlate plate, IPoint3D point, out IPlate connectedPolate, out IPoint3D intersectionOfEdges)
        {
            intersectionOfEdges = null;
            connectedPolate = null;
            // The acceptance limit is twice the plate thickness.
            double d = plate.Thickness * 2;
            // Distances are recorded only below 10, so the effective limit is the smaller of 10
            // and 2×thickness. For thickness 4, the limit is 8 and a distance of 9 is rejected.
            // For thickness 20, a distance of 12 is never recorded.
            double t = 10.0;//inicialization - no intersection
            foreach (IPlate femEdgePlate in shellEdgePlates)
            {
                IPolyLine3D femEdgeContour3D = GetPlateOutline(femEdgePlate, plate);
                IPoint3D ipoint = null;
                foreach (ISegment3D ct in femEdgeContour3D.GetSegments())
                {
                    double param = 0;
                    if (ct.GetParamOnCurve3D(point, out param))
                    {
                        if (ct.GetPoint3DOnSegment(param, out ipoint))
                        {
                            double dist = point.DistanceTo(ipoint);
                            if (t > dist)
                            {
                                t = dist;
                                intersectionOfEdges = ipoint;
                                connectedPolate = femEdgePlate;
                            }
                        }
                    }
                }
            }
            if (t < d && intersectionOfEdges != null && connectedPolate != null)
                return true;
            return false;
        }
        /// <summary>
        /// Picks the first plate, in list order, whose outline projected onto plate's plane
        /// contains the point inside or at either end, with tolerance 0.0001.
        /// </summary>
        private bool TryFindIntersectingPlate(IList<IPlate> shellEdgePlates, IPlate plate, IPoint3D point, out IPlate connectedPolate)
        {
            foreach (IPlate femEdgePlate in shellEdgePlates)
            {
                IPolyLine3D femEdgeContour3D = GetPlateOutline(femEdgePlate, plate);

                IntersectionResults a = femEdgeContour3D.Intersect(point, 0.0001, 0.0001, false);
                if (a == IntersectionResults.Inside | a == IntersectionResults.EndPoint | a == IntersectionResults.StartPoint)
                {
                    connectedPolate = femEdgePlate;
                    return true;
                }
            }
            connectedPolate = null;
            return false;
        }

        /// <summary>
        /// Works on a copy of the edge plate's local outline. Each point's coordinates are
        /// overwritten with its projection onto plate's XY plane (local Z set to 0), so the tests
        /// above compare shapes in one plane.
        /// </summary>
        private IPolyLine3D GetPlateOutline(IPlate edgePlate, IPlate plate)
        {
            IPolyLine3D contour = edgePlate.GetContour3DCSLocal().GetOutline().Copy();
            foreach (IPoint3D point in contour.GetPoints())
            {
                IPoint3D localPoint = plate.GetLcs().Transform(point);
                localPoint.Z = 0;
                IPoint3D projectedPoint = plate.GetLcs().TransformBack(localPoint);
                point.X = projectedPoint.X;
                point.Y = projectedPoint.Y;
                point.Z = projectedPoint.Z;
            }
            return contour;
        }

        /// <summary>
        /// Collects the run of ShellEdge plates after the given plate, wrapping past the end of the
        /// list, until a plate of another type is met. With [A, B(edge), C(edge), D] and plate A it
        /// returns [B, C]; with plate D it wraps to A and returns nothing. The result is empty when
        /// plate is itself ShellEdge or is not in the list.
        /// </summary>
        private IList<IPlate> CollectPlatesAfter(IList<IPlate> plates, IPlate plate)
        {
            IList<IPlate> filteredPlates = new List<IPlate>();

            if (plate.PlateType == PlateType.ShellEdge)
                return filteredPlates;

            if (plates.Any())
            {
                int index = plates.IndexOf(plate);
                if (index >= 0)
                {
                    bool search = true;
                    // The count check ends the loop if every plate ahead were added. In the
                    // wrap-around case the walk otherwise stops on reaching the given plate, which
                    // is not ShellEdge.
                    while (search && filteredPlates.Count < plates.Count)
                    {
                        index++;
                        if (index < plates.Count)
                        {
                            IPlate nextPlate = plates[index];
                            if (nextPlate.PlateType == PlateType.ShellEdge)
                                filteredPlates.Add(nextPlate);
                            else
                                search = false;
                        }
                        else
                        {
                            // Setting -1 makes the next increment land on index 0.
                            index = -1;
                        }
                    }
                }
            }
            return filteredPlates;
        }

        /// <summary>
        /// Mirror of CollectPlatesAfter, walking backwards and wrapping from the start to the end.
        /// The result is nearest first, so [A, B(edge), C(edge), D] with plate D gives [C, B].
        /// </summary>
        private IList<IPlate> CollectPlatesBefore(IList<IPlate> plates, IPlate plate)
        {
            IList<IPlate> filteredPlates = new List<IPlate>();

            if (plate.PlateType == PlateType.ShellEdge)
                return filteredPlates;

            if (plates.Any())
            {
                int index = plates.IndexOf(plate);
                if (index >= 0)
                {
                    bool search = true;
                    while (search && filteredPlates.Count < plates.Count)
                    {
                        if (index > 0)
                        {
                            index--;
                            IPlate previousPlate = plates[index];
                            if (previousPlate.PlateType == PlateType.ShellEdge)
                                filteredPlates.Add(previousPlate);
                            else
                                search = false;
                        }
                        else
                        {
                            // Setting Count makes the next decrement land on the last element.
                            index = plates.Count;
                        }
                    }
                }
            }
            return filteredPlates;
        }
    }
}

/*
 * Decides whether trial loads placed along a plate's edge nodes produce forces in the plate's 2D
 * finite elements, and supplies the geometry helpers for that check. HasOverstressedPlateForce
 * builds one free load on the plate's elements. For each node, it first tries a load over a
 * rectangular plane through ApplyLineLoad. If that gives no forces, it falls back to a line load
 * over the node's tributary segment from GetSegmentEnds. The shared AnalysisFreeLoad is cleared
 * after every node and disposed at the end. IsPlateConnectedToBeam halves the plane dimensions for
 * plates on bearing beams, and the remaining methods query RBE3 links and offset a coordinate
 * system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using AnalysisModel;
using AnalysisModelMesher;
using IdeaMesher;
using CI.BasicTypes;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Returns true for an empty node list without touching the mesh, and false when the
        /// analysis model has no 2D elements under the plate id. Otherwise it returns true if at
        /// least one node's trial load yields forces in mesh nodes.
        /// </summary>
        private bool HasOverstressedPlateForce(IList<Node> plateNodes, IPlate plate, Matrix44 plateGCS, double xsectionArea, IAnalysisModel dispatch) {
            if (!plateNodes.Any()) {
                return true;
            }
            // Set by any node that produces forces; it is never reset inside the loop.
            bool hasLoad = false;
            // check whether the other flat plate is connected to EBP, to reduce the value due to stress concentration planes
            bool bExistsFlatPlate = false;
            // Holds the IsBearing flag of the first non-stiffener beam that owns the plate, so
            // plates on bearing beams get a plane of half width and half thickness below.
            bool bFlatPlateIsConnected = IsPlateConnectedToBeam(plate, connectionModel);
            if (bFlatPlateIsConnected) {
                bExistsFlatPlate = true;
            }

            // Magnitude of the trial load; ApplyLineLoad and the fallback both divide it by a
            // segment length, so its total over the line stays 1.
            const double delta = 1d;
            Matrix44 localGCS = plate.Region.LCS;
            IList<IFemElement2D> elements2d = null;


            if (!dispatch.FemElements2D.TryGetValue(plate.Id, out elements2d)) {
                return false;
            }
            var Plates = new List<IPlate>();
            FindConnectedPlates(plate, Plates);
            MultiFaceLoadGeneration mfl = new MultiFaceLoadGeneration();
            IList<IPoint3D> platePoints = ExtractPointsFromPlate(dispatch, elements2d);
            // The same load object is reused for every node; it is cleared per node and disposed
            // after the loop, so any early return added below this line must dispose it too.
            AnalysisFreeLoad load = Mesher.AnalysisFreeLoad_Create(this.GenerateFreeLoadInAreaOutsideElement(platePoints, plate.Region), elements2d, 2);

            // Node loads are only tried when this count is zero; otherwise the loop is skipped and
            // false is returned.
            if (Mesher.AnalysisFreeLoad_EvaluateNodesCount(load) == 0) {
			for (int iI0 = 0; iI0 < plateNodes.Count; iI0++)
			{
                IPoint3D node = plateNodes[iI0];
				IList<ForceInNode> newFins = null;

				if (plateGCS != null) {
					double a = plate.Thickness;
					double width = xsectionArea;
					if (bExistsFlatPlate) {
						width *= 0.5;
						a *= 0.5;
					}
					
					// Example: xsectionArea 200, thickness 10 and a bearing plate give width 100,
					// a 5 and a last argument of 50.
					var planePoints = GenerateRectangularPlane(localGCS, plateGCS, node, width, a, width * 0.5);
					planePoints = GetPointsOutsideRegion(localGCS, plate.Region, planePoints);
					newFins = ApplyLineLoad(delta, planePoints, load);
				}

				if (newFins == null || newFins.Count == 0) {

					IPoint3D startPoint = null,
						endPoint = null;

					// Fallback when the plane gives no forces: the load goes on the tributary
					// segment around this node instead.
					GetSegmentEnds(plateNodes, iI0, ref startPoint, ref endPoint);

					var lenEdge = MathUtils.Distance(startPoint, endPoint);

					// Zero-length segments, as from duplicate neighbouring nodes, are skipped,
					// leaving newFins null for this node.
					if (lenEdge > 1e-10)
					{
                        startPoint = localGCS.TransformToLCS(startPoint);
                        endPoint = localGCS.TransformToLCS(endPoint);
                        // Spreads the load so that intensity times length equals delta; for
                        // example, a segment 4 long gets 0.25 at both ends.
                        var xsectionAreaRatio = delta / lenEdge;

                        int result = Mesher.AnalysisFreeLoad_SetLineNodesLoad(load, startPoint, endPoint, xsectionAreaRatio, xsectionAreaRatio, 2);
                        newFins = Mesher.AnalysisFreeLoad_GetFomrceInNodes(load, 2, 0.001);
                    }
				}

				if (newFins != null && newFins.Count > 0)
				{
					hasLoad = true;
				}

				// Removes this node's load so that the next node is tested alone.
				Mesher.AnalysisFreeLoad_Clear(load, 2);
			}
            }
 
             Mesher.AnalysisFreeLoad_Dispose(load);
			return hasLoad;
		}


        /// <summary>
        /// Check whether the plate belongs to a bearing beam of the connection.
        /// </summary>
        private bool IsPlateConnectedToBeam(IPlate p, IConnectionModel connectionModel)
        {
            if (connectionModel != null && p != null)
            {
                var Beams = connectionModel.GetBeams();
                foreach (var beam in Beams)
                {
                    if (beam.Value.Type != BeamType.Stiffener)
                    {
                        var Plates = beam.Value.GetPlates();
                        foreach (var plate in Plates)
                        {
                            // Returns on the first match, so a plate listed on several beams takes
                            // the flag of the first non-stiffener beam in enumeration order.
                            if (plate.Value.Id == p.Id)
                                return beam.Value.IsBearing;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Check whether another rbe3 element linked to the master node of the given rbe3 models a plate
        /// </summary>
        private bool HasRbe3Connection(IRbe3 myRbe3, IAnalysisModel dispatch)
        {
            // Returns true when any RBE3 lists this element's master node among its slave nodes
            // and is flagged as plate-modelling; no other RBE3 property is checked.
            foreach (var item in dispatch.Rbe3Collection)
            {
                if (item.SlaveNodes.Contains(myRbe3.MasterNode))
                {
                    if (item.IsPlateModellingRbe3)
                    {
                        return true;
                    }
                }
            }
            return false;

        }


        /// <summary>
        /// Returns null when the plane has fewer than two points or its first and last points
        /// coincide. Otherwise it returns the forces from a line load, or from point loads if the
        /// line load reached no nodes.
        /// </summary>
        private IList<ForceInNode> ApplyLineLoad(double xsectionArea, IList<IPoint3D> plane, AnalysisFreeLoad load)
        {
            IList<ForceInNode> remLoads = null;

            if (plane.Count() > 1)
            {
                // find coef
                IPoint3D start = plane[0], end = plane[plane.Count() - 1];
                // Only the first and last points define the line; the intermediate points are used
                // only by the point-load fallback.
                var lenEdge = MathUtils.Distance(start, end);

                if (lenEdge > 1e-10)
                {

                    // Intensity per unit length, chosen so that the total over the line equals
                    // xsectionArea.
                    var area = xsectionArea / lenEdge;

                    int result = Mesher.AnalysisFreeLoad_SetLineNodesLoad(load, start, end, area, area, 2);
                    remLoads = Mesher.AnalysisFreeLoad_GetFomrceInNodes(load, 2, 0.001);
                    if (remLoads.Count == 0)
                    {
                        // Clears the failed line load before spreading the same total as equal
                        // point loads, which are read back with a tolerance 100 times smaller.
                        Mesher.AnalysisFreeLoad_Clear(load, 2);

                        area = xsectionArea / plane.Count();
                        foreach (var point in plane)
                        {
                            var SetNode = Mesher.AnalysisFreeLoad_SetNodesLoad(load, point, area, 2);
                        }
                        remLoads = Mesher.AnalysisFreeLoad_GetFomrceInNodes(load, 2, 0.00001);
                    }
                }
            }

            return remLoads;
        }

        /// <summary>
        /// Gives the half-way segment that node iIdx stands for along the polyline, and needs at
        /// least two nodes. With nodes at x = 0, 2 and 6, node 0 spans 0..1, node 1 spans 1..4 and
        /// node 2 spans 4..6.
        /// </summary>
        private void GetSegmentEnds( IList<Node> plateNodes, int iIdx, ref IPoint3D startPoint, ref IPoint3D endPoint)
        {
            if (iIdx == 0)
            {
                var p0 = plateNodes[0];
                var p1 = plateNodes[1];

                startPoint = new Point3D(p0);
                endPoint = new Point3D((p0.X + p1.X) * 0.5,
                                                                         (p0.Y + p1.Y) * 0.5,
                                                                         (p0.Z + p1.Z) * 0.5);
            }
            else if (iIdx == plateNodes.Count - 1)
            {
                var p0 = plateNodes[plateNodes.Count - 2];
                var p1 = plateNodes[plateNodes.Count - 1];

                startPoint = new Point3D((p0.X + p1.X) * 0.5,
                                                                         (p0.Y + p1.Y) * 0.5,
                                                                         (p0.Z + p1.Z) * 0.5);

                endPoint = new Point3D(p1);

            }
            else
            {
                var p0 = plateNodes[iIdx - 1];
                var p1 = plateNodes[iIdx];

                startPoint = new Point3D((p0.X + p1.X) * 0.5,
                                                                         (p0.Y + p1.Y) * 0.5,
                                                                         (p0.Z + p1.Z) * 0.5);


                p0 = plateNodes[iIdx];
                p1 = plateNodes[iIdx + 1];

                endPoint = new Point3D((p0.X + p1.X) * 0.5,
                                                                         (p0.Y + p1.Y) * 0.5,
                                                                         (p0.Z + p1.Z) * 0.5);
            }
		}

        private void GetExtremePoints(IList<IPoint3D> points, out IPoint3D first, out IPoint3D second)
        {
            GeomOperation.GetExtremePoints(points, out first, out second);
        }

        /// <summary>
        /// Copies the coordinate system and moves its origin by half of the thickness to the side where the point lies.
        /// </summary>
        private Matrix44 GetOffsetTransform(Matrix44 lcs, double thickness, IPoint3D point)
        {
            IPoint3D localPoint = lcs.TransformToLCS(point);
            Matrix44 plane = new Matrix44(lcs);
            // A point lying exactly on the plane (local Z = 0) is placed on the negative side.
            if (localPoint.Z > 0d) {
                plane.Origin = lcs.TransformToGCS(new Point3D(0d, 0d, thickness * 0.5));
            } else {
                plane.Origin = lcs.TransformToGCS(new Point3D(0d, 0d, thickness * -0.5));
            }

            return plane;
        }
	}
}

/*
 * Converts surface-load impulses on 2D walls into nodal loads for one solver load case. It first
 * gathers the mesh nodes and elements of every wall that has an entry in memberPartValues into one
 * shared AnalysisFreeLoad. It then triangulates each impulse and spreads uniform values over the
 * triangles in direction 0 (X), 1 (Y) or 2 (pressure along Z). The resulting nonzero node values
 * are added to the load case, and the shared load is closed once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SyneLin.DRDesign;

using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;

using AnalysisModel;

using IdeaMesher;

using SyneLin.DRDesignCalculator.Common.GeometryUtils;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        [Obsolete("Z duvodu chyby na freeload nutno pouzit predchazejici metodu. Tato se bude moci vratit ay po oprave.")]
        private void DistributeSurfaceLoads(SolverLoadCase loadCase, IEnumerable<LoadImpulse2D> implus)
        {
            AnalysisFreeLoad? solverImpulse = null;

            if (implus.OfType<SurfaceLoadImpulse2D>().Any())
            {
                var solverPoint3D = new List<IPoint3D>();
                var solverNode = new List<IFemElement2D>();
                foreach (var wall2D in model2D.Structure.Walls.OfType<Wall2D>())
                {
                    if (memberPartValues.TryGetValue(wall2D, out MeshInputModel wall2DFemNodeMapper))
                    {
                        // Except adds only nodes not yet collected, and also drops repeats within
                        // the wall's own node list, so nodes shared between walls appear once;
                        // elements are appended without that filtering.
                        solverPoint3D.AddRange(wall2DFemNodeMapper.FemNodes.Except(solverPoint3D));
                        solverNode.AddRange(wall2DFemNodeMapper.FemElements);
                    }
                }

                // If no wall contributed both nodes and elements, the method returns without
                // adding any load to the load case.
                if (solverPoint3D == null || solverPoint3D.Count() == 0 ||
                    solverNode == null || solverNode.Count() == 0)
                {
                    return;
                }

                solverImpulse = new AnalysisFreeLoad(solverPoint3D, solverNode, 2);
            }

            var triangleController = new TriangleController();
            foreach (var item in implus.OfType<SurfaceLoadImpulse2D>())
            {
                item.IsInnerProcessing(nonConformities);
                _ = item.Depth;

                var triangle = triangleController.CreateTriangulation(item.GetTriangulation2D());
                // Triangles refer to their corners by vertex ID, so the IDs are cast to int to
                // match GetVertexID lookups; every point lies in the z = 0 plane.
                var nodes = triangle.Vertices.ToDictionary(
                    x => (int)x.ID,
                    a => new Point3D(a.X, a.Y, 0.0));

                if (item.LoadType == LoadType.Surface)
                {
                    double uniLoad = 0.0f;
                    var load = item.SurfaceLoad;
                    // Pass 0 handles the X component and pass 1 the Y component, and i also serves
                    // as the direction index for the calls below. For a load of (3, 0), only pass
                    // 0 adds loads, because 0 fails the 1e-05 check.
                    for (var i = 0; i < 2; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                uniLoad = load.X;
                                break;
                            case 1:
                                uniLoad = load.Y;
                                break;
                        }

                        if (!MathTools.IsAlmostZero(uniLoad, 1e-05))
                        {
                            foreach (var zTriangle in triangle.Triangles)
                            {
                                // Giving the same value at all three corners applies a uniform
                                // load over the triangle.
                                solverImpulse.AppendSolverPlaneLoad(
                                    nodes[zTriangle.GetVertexID(0)],
                                    nodes[zTriangle.GetVertexID(1)],
                                    nodes[zTriangle.GetVertexID(2)],
                                    uniLoad, uniLoad, uniLoad, i);
                            }

                            // SurfaceLoad on wall
                            foreach (var node in solverImpulse.SelectNonCompatibleNode(i, 1e-05))
                            {
                                // Only nodes with a value above the tolerance become force nodes,
                                // each tagged with the load case type.
                                if (node.IsNonZero(1e-05))
                                {
                                    node.SetTypeLoadOfNode(loadCase.GetLoadCaseType());
                                    loadCase.ForceNodes.Add(node);
                                }
                            }

                            // This runs only after the nodes for direction i have been selected,
                            // at the end of each direction's processing.
                            solverImpulse.SetTypeToAll(i);
                        }
                    }
                }

                // Pressure uses only the Z component and always direction index 2, whatever the X
                // and Y values are.
                if (item.LoadType == LoadType.Pressure)
                {
                    var z = item.SurfaceLoad.Z;
                    if (!MathTools.IsAlmostZero(z, 1e-05))
                    {
                        foreach (var zTriangle in triangle.Triangles)
                        {
                            solverImpulse.AppendSolverPlaneLoad(
                                nodes[zTriangle.GetVertexID(0)],
                                nodes[zTriangle.GetVertexID(1)],
                                nodes[zTriangle.GetVertexID(2)],
                                z, z, z, 2);
                        }

                        // SurfaceLoad on wall in z direction
                        foreach (var node in solverImpulse.SelectNonCompatibleNode(2, 1e-05))
                        {
                            if (node.IsNonZero(1e-05))
                            {
                                var moment = new MomentInNode();
                                // The node's Mz value becomes the moment's Rx, and the three
                                // forces are copied over unchanged. The result goes to
                                // SolverNodeLoads rather than ForceNodes.
                                moment.SetValueRx(node.GetValueMz());

                                moment.SetTypeLoadOfNode(loadCase.GetLoadCaseType());
                                moment.SetValueFx(node.GetValueFx());
                                moment.SetValueFy(node.GetValueFy());
                                moment.SetValueFz(node.GetValueFz());

                                loadCase.SolverNodeLoads.Add(moment);
                            }
                        }

                        solverImpulse.SetTypeToAll(2);
                    }
                }
            }

            // solverImpulse stays null when there are no surface impulses, so Close runs once and
            // only when a shared load was built.
            if (solverImpulse != null)
            {
                solverImpulse.Close();
            }
        }
    }
}

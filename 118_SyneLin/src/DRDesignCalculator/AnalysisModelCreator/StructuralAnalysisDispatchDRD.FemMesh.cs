/*
 * Turns the 2D model's point links into finite-element connections on top of the wall shell
 * meshes. BuildFemMesh pools the shell nodes and elements of the walls held in memberPartValues,
 * and takes the largest wall mesh size as the size of the patches it builds. For each link it adds
 * a node at Point1, covers each Point2 with a triangulated patch of RBE3 entries in one shared
 * AnalysisFreeLoad, and ties the weighted mesh nodes it gets back to the link node with one rigid
 * element. If a point support with shear and anchorage exists, springs put an extra node between
 * the link and the support. The final node and a direction vector are stored in linkVectors, the
 * free-load setup is cleared after each link, and it is disposed at the end.
 * TryGetReinforcementSize separately reads stiffness and strength values for bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using GALVENO;
using CI.DataModel;
using CI.Geometry2D.Triangulation2D;
using CI.ServicesCommon;
using GALVENO.StructModel.Structure;
using IdeaMesher;
using SyneLin.DRDesign;
using Singletons;
using Point = System.Windows.Point;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using Geometry2D = CI.Geometry2D;
    using Geometry3D = CI.Geometry3D;

    /// <summary>
    /// Provides k2 model
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Gets the values of the reinforcement.
        /// </summary>
        /// <param name="reinforcement">long Bar2D and stirrups Stirrup2D</param>
        private bool TryGetReinforcementSize(IReinforcement2D reinforcement, out double emod, out double fu)
        {
            // Both outputs start at zero, so a stirrup or an unknown type reports zeros.
            emod = 0;
            fu = 0;

            if (reinforcement is IBar2D)
            {
                var b2d = reinforcement as IBar2D;
                emod = analysisSetup.GetMaterialValue(b2d.StressStrainDiagramInfo);
                fu = analysisSetup.GetMaterialValue(b2d.Strength);
            }
            else if (reinforcement is Stirrup2D)
            {
                // Stirrups count as handled but report zero stiffness and strength.
                return true;
            }
            else
            {
                // Returning false is the only way callers learn that the reinforcement type is not
                // supported.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates nodes and rigid elements for the point links.
        /// </summary>
        private void BuildFemMesh(IDictionary<MemberPart2D, double> meshSize)
        {
            // Without point links there is nothing to attach, so no shell data is gathered.
            if (!model2D.Model.Links.OfType<Point2DLink>().Any())
            {
                return;
            }

            var nodes = new List<Geometry3D.IPoint3D>();
            var finitElements = new List<IFemElement2D>();
            // Starts at the lowest double so that the first wall mesh size found replaces it; the
            // largest size wins.
            double geomTol = double.MinValue;

            foreach (var wall in model2D.Model.MemberParts.OfType<Wall2D>())
            {
                MeshInputModel shell;
                if (memberPartValues.TryGetValue(wall, out shell))
                {
                    // Except is a set operation, so it also drops points repeated inside the same
                    // shell, not only those already collected from earlier walls.
                    nodes.AddRange(shell.Points.Except(nodes));
                    finitElements.AddRange(shell.Elements);
                }

                double size;
                if (meshSize.TryGetValue(wall, out size))
                {
                    geomTol = Math.Max(geomTol, size);
                }
            }

            // create mesh of triangles
            var meshSetup = new AnalysisFreeLoad(nodes, finitElements, 2);
            try
            {

            // Walk through each point link
            foreach (var pLink in model2D.Model.Links.OfType<Point2DLink>())
            {
                Point temp = pLink.Point1.ToWindowsPoint();
                var node = StructuralAnalysisCreator.CreateNode(temp.X, temp.Y, 0);

                // nodeCounter is shared state, and pre-incrementing it gives every new node a name
                // not used before.
                node.Name = ++nodeCounter;
                analysisModel.Root.CreateNode(node);

                for (int i = 0; i < pLink.Point2.Count; i++)
                {
                    Point2D insPoint = pLink.Point2[i];
                    temp = insPoint.ToWindowsPoint();
                    var node2 = StructuralAnalysisCreator.CreateNode(temp.X, temp.Y, 0);

                    double length;
                    IList<Point> pts;
                    IList<Triangle2D> triangles;

                    // Builds the patch around the Point2 location with the wall mesh size and 6 as
                    // the side count; length and the triangles' point indices come back for use
                    // below.
                    TriangulateRegularPolygon(new Point(node2.X, node2.Y), geomTol, 6, out length, out pts, out triangles);

                    // Maps each patch point to a 3D point at z = 0 so that every triangle corner
                    // looks up the same 3D instance.
                    var pts3d = pts.ToDictionary(x => x, x => new Geometry3D.Point3D(x.X, x.Y, 0));

                    foreach (var triangle in triangles)
                    {
                        meshSetup.AddFemRbe3(
                            pts3d[pts[triangle.P1]],
                            pts3d[pts[triangle.P2]],
                            pts3d[pts[triangle.P3]],
                            length,
                            length,
                            length,
                            2);
                    }
                }

                // Collects the mesh nodes that picked up weight from the RBE3 patches of this
                // link, using a tolerance of 1E-5.
                var leftoverNodes = meshSetup.CreateLeftoverNodes(2, 1E-5);

                if (leftoverNodes.Count > 0)
                {
                    var nodeSum = leftoverNodes.Sum(n => n.Force);

                    // Scales the weights so they sum to one; forces 2, 3 and 5 become 0.2, 0.3 and
                    // 0.5.
                    leftoverNodes.ForEach(x => x.Force = x.Force / nodeSum);

                    var rbe3Mp = StructuralAnalysisCreator.CreateRigidFemElement();

                    // The link node is the dependent node, and the weighted mesh nodes below drive
                    // it.
                    rbe3Mp.SetSlaveNode(node.Name);
                    rbe3Mp.SetDOF(ResourceStrings.GetText(11667));

                    foreach (var nd in leftoverNodes)
                    {
                        if (nd.HasForce(1E-5))
                        {
                            // Skips weights that are effectively zero, so that only nodes that
                            // carry load are added as masters.
                            if (Math.Abs(nd.Force - 0) > 1e-8)
                            {
                                rbe3Mp.SetMasterNode(
                                    nd.MasterNode,
                                    nd.Force,
                                    ResourceStrings.GetText(11667));
                            }
                        }
                    }

                    // The name comes from bondCalculator and the element is registered there
                    // before it enters the model, so later names stay unique.
                    rbe3Mp.Name = bondCalculator.GetNextFreeFemElementName();
                    bondCalculator.Add(rbe3Mp as AnalysisElemBase, rbe3Mp.GetID());
                    analysisModel.Root.CreateFemElement(rbe3Mp);
                }

                // Checks every point support in the model, not only those at this link.
                var support2D = model2D.Model.Supports.OfType<PointSupport2D>().Where(x => x.Shear && x.Anchorage);

                if (support2D.Any())
                {
                    Point temp2 = pLink.Point1.ToWindowsPoint();
                    var node3 = StructuralAnalysisCreator.CreateNode(temp2.X, temp2.Y, 0);

                    node3.Name = ++nodeCounter;
                    analysisModel.Root.CreateNode(node3);

                    var wall =
                        model2D.Model.MemberParts.OfType<Wall2D>()
                            .FirstOrDefault();

                    // Spring stiffness is the first wall's modulus times its width times 100, and
                    // it is used for X, Y and Rz alike.
                    var emod = wall.Material.E * wall.Width * 100;

                    var direction = new Dictionary<SupportDirrection, bool>();

                    var springStiff = new Dictionary<SupportDirrection, double>();

                    direction[SupportDirrection.X] = true;
                    direction[SupportDirrection.Y] = true;
                    direction[SupportDirrection.Rz] = true;

                    springStiff[SupportDirrection.X] = emod;
                    springStiff[SupportDirrection.Y] = emod;
                    springStiff[SupportDirrection.Rz] = emod;

                    // The springs join the link node to the new support node in the three
                    // directions set above.
                    IList<int> idsSpring = CreateSupportSprings(
                        direction,
                        node.Name,
                        node3.Name,
                        springStiff);

                    // A non-zero support angle rotates the link node's axes, and node3 then takes
                    // the same coordinate system.
                    if (Math.Abs(support2D.First().Angle - 0) > 1e-9)
                    {
                        // Change rotation
                        var pDirection = new Vector(1, 0);

                        pDirection = Geometry3D.GeomOperation.Rotate(pDirection, support2D.First().Angle);
                        pDirection.Normalize();

                        AddCordAtNode(node, pDirection);

                        // Set the same orientation for the second node
                        node3.CoordinateSystem = node.CoordinateSystem;
                    }

                    foreach (var support2 in support2D)
                    {
                        // Link 2DSupport with FE nodes
                        supportNodes.Add(support2, new List<Node> { node3 });
                    }

                    // From here on the support node stands for the link, so it is the node stored
                    // in linkVectors.
                    node = node3;
                }

                // Direction vector of the link
                Vector vec = new Vector(1, 0);

                // With one target, the vector is Point1 minus Point2 turned by 90 degrees; Point1
                // (0,0) and Point2 (2,0) give (-2,0), which becomes (0,2).
                if (pLink.Point2.Count == 1)
                {
                    vec = pLink.Point1.ToWindowsPoint()
                        - pLink.Point2[0].ToWindowsPoint();

                    vec = new Vector(vec.Y, -vec.X);
                }
                else
                {
                    // With several targets, the vector runs from the first to the last Point2;
                    // (0,0) and (0,3) give (0,3).
                    vec = pLink.Point2.Last().ToWindowsPoint()
                        - pLink.Point2[0].ToWindowsPoint();
                }

                linkVectors.Add(pLink, new Tuple<Node, Vector>(node, vec));

                // Clears the RBE3 data so the next link's leftover nodes come only from its own
                // patches.
                meshSetup.Clear(2);
            }
            }
            finally
            {
                // Free mesh that no longer required.
                meshSetup.Dispose();
            }
        }
    }
}

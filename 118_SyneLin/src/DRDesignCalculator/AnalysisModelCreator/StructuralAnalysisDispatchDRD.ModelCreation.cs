/*
 * Connects each 2D point to the analysis model by registering its node and tying it to surrounding
 * mesh nodes through an RBE3 element, then adds spring supports where a matching fixing device and
 * point support exist. When the model changed, or the point has no reinforcement entry, the
 * dependent nodes and weights come from spreading a polygonal load over the combined wall meshes.
 * Otherwise the dependent nodes are reinforcement nodes lying at the point's radius. The shared
 * nodeCounter is seeded from the existing nodes, incremented for every new id and recomputed at
 * the end.
 */
using AnalysisModel;
using CI.Geometry2D.Triangulation2D;
using CI.Geometry3D;
using CI.Math;
using GALVENO.StructModel.Structure;
using IdeaMesher;
using SyneLin.DRDesign;
using Singletons;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace SyneLin.DRDesignCalculator.AnalysisModelCreator {
  public partial class StructuralAnalysisDispatchDRD {
    private void CreateAnalysisModel(bool isAnalysisModelChanged) {
      // With no points there is nothing to connect, so the model and nodeCounter stay untouched.
      if (pointNodeLookup.Count == 0) {
        return;
      }

      // Seeds the counter so ids handed out below with ++nodeCounter follow the existing ones; an
      // empty model starts at 0, giving 1 as the first new id.
      nodeCounter = analysisModel.Nodes.Count > 0
        ? analysisModel.Nodes.Max(DelegateCache.ForceSelectors.GetNodeSerial)
        : 0;

      AnalysisFreeLoad meshManager = null;
      // The mesher is built only when some point will take the load-distribution branch at 64,
      // which tests the same condition, so meshManager is non-null whenever that branch uses it.
      if (isAnalysisModelChanged || pointNodeLookup.Any(n => !pointReinforcements.ContainsKey(n.Key)))
      {
        List<IPoint3D> nodesMesher = new List<IPoint3D>();
        List<IFemElement2D> mesherElements = new List<IFemElement2D>();
        MeshInputModel meshInput;

        foreach (Wall2D spWall2D in model2D.Domain.Children.OfType<Wall2D>())
        {
          if (memberPartValues.TryGetValue(spWall2D, out meshInput))
          {
            // Except skips points already collected from earlier walls, so nodes shared by
            // adjacent walls enter the mesher once.
            nodesMesher.AddRange(meshInput.Nodes.Except(nodesMesher));
            mesherElements.AddRange(meshInput.Elements);
          }
        }
        meshManager = new AnalysisFreeLoad(nodesMesher, mesherElements, 2);
      }

      analysisModel.RenumberNodes();

      foreach (KeyValuePair<Point2D, Node> item in pointNodeLookup)
      {
        FixingOrSupportFilter filter = new FixingOrSupportFilter();
        filter.entry = item;
        Point2D point2D = item.Key;
        Node drdNode = item.Value;

        // An id of -1 marks a node with no number yet, and it takes the next counter value.
        if (drdNode.Id == -1)
        {
          drdNode.Id = ++nodeCounter;
        }

        // The containment check keeps a node from being added twice when the model is rebuilt.
        if (!analysisModel.Nodes.Contains(drdNode))
        {
          analysisModel.Nodes.Add(drdNode);
        }

        double radius = pointDoubleValues[point2D];
        if (isAnalysisModelChanged || !pointReinforcements.ContainsKey(point2D))
        {
          double cellSize;
          IList<Point> localPoints;
          IList<Triangle2D> mesh;
          // Triangulates a 12-sided polygon of the point's radius around the point; each triangle
          // is then loaded onto the wall mesh with cellSize at all three corners.
          TriangulateRegularPolygon(point2D.ToPoint(), radius, 12, out cellSize, out localPoints, out mesh);
          Dictionary<Point, Point3D> glPoints = localPoints.ToDictionary(DelegateCache.ForceSelectors.ToPointValue, DelegateCache.ForceSelectors.ToPoint3DConverted);

          foreach (Triangle2D triangle in mesh)
          {
            meshManager.AddTriangle(glPoints[localPoints[triangle.P1]], glPoints[localPoints[triangle.P2]], glPoints[localPoints[triangle.P3]], cellSize, cellSize, cellSize, 2);
          }

          // totalForce sums only positive loads, so the weights at 90 add up to 1; for example,
          // forces 2, 3 and 5 give weights 0.2, 0.3 and 0.5.
          IList<ForceInNode> nodeForces = meshManager.GetNodeForces(2, 1e-05);
          double totalForce = nodeForces.Sum(DelegateCache.ForceSelectors.GetPositiveNodeLoad);

          IRbe3Advanced rbe3 = new Rbe3Advanced();
          rbe3.IndependentNodeId = drdNode.Id;
          rbe3.IndependentNodeDofs = ResourceStrings.GetText(11667);
          rbe3.Id = bondCalculator.GetNewElementId();
          bondCalculator.AddElement(rbe3 as AnalysisElemBase, rbe3.Id);

          foreach (ForceInNode nodeForce in nodeForces)
          {
            if (nodeForce.IsNotZero(1e-05) && nodeForce.Value > 0d)
            {
              rbe3.AddDependentNode(nodeForce.NodeId, nodeForce.Value / totalForce, ResourceStrings.GetText(11667));
            }
          }

          analysisModel.Rbe3Elements.Add(rbe3);
          // Clearing the loads keeps this point's load out of the next point's distribution, since
          // the mesher is shared across points.
          meshManager.ClearLoads(2);
        }
        else
        {
          IList<IReinforcement2D> reinforcements = pointReinforcements[point2D];
          IDictionary<int, string> connectedNodes = new Dictionary<int, string>();
          HashSet<INetReinforcement> createNetsDrd = new HashSet<INetReinforcement>();

          // Adds a node once, and only if its distance from drdNode equals the radius within 1e-5.
          void AddConnectedNode(IPoint3D nodePoint)
          {
            if (!connectedNodes.ContainsKey((nodePoint as Node).Id)
              && GeomOperation.Distance(drdNode, nodePoint).IsEqual(radius, 1e-05))
            {
              connectedNodes.Add((nodePoint as Node).Id, ResourceStrings.GetText(11674));
            }
          }

          foreach (IReinforcement2D reinforcement2D in reinforcements)
          {
            INetReinforcement netReinforcement;
            if (netReinforcementById.TryGetValue(reinforcement2D.Id, out netReinforcement))
            {
              // createNetsDrd makes a net that is referenced by several reinforcements get scanned
              // only once for this point.
              if (!createNetsDrd.Contains(netReinforcement))
              {
                foreach (IFemElement2D femElement2D in netReinforcement.Surface.FemElements)
                {
                  foreach (int nodeId in femElement2D.NodeIds)
                  {
                    ElementIdFilter elementFilter = new ElementIdFilter();
                    elementFilter.elementId = nodeId;
                    IPoint3D nodePoint = analysisModel.NodeIndex.GetPoint(elementFilter.elementId);
                    // When a 1D element matches this node id, its begin node is tested instead of
                    // the net node.
                    IFemElement1D femElement1D = analysisModel.Elements1D.FirstOrDefault(elementFilter.IsElementMatch);
                    if (femElement1D != null)
                    {
                      nodePoint = analysisModel.NodeIndex.GetPoint(femElement1D.BeginNodeId);
                    }
                    AddConnectedNode(nodePoint);
                  }
                }
                createNetsDrd.Add(netReinforcement);
              }
            }
            else
            {
              foreach (IFemElement1D femElement1D in analysisModel.ReinforcementElements[reinforcement2D.Id])
              {
                IPoint3D beginPoint = analysisModel.NodeIndex.GetPoint(femElement1D.BeginNodeId);
                IPoint3D endPoint = analysisModel.NodeIndex.GetPoint(femElement1D.EndNodeId);
                AddConnectedNode(beginPoint);
                AddConnectedNode(endPoint);
              }
            }
          }

          // If no reinforcement node lies on the radius, the node is dropped and the point is
          // skipped, so it gets no RBE3 element and no support spring.
          if (connectedNodes.Count == 0)
          {
            analysisModel.Nodes.Remove(drdNode);
            continue;
          }

          IRbe3Advanced rbe3 = new Rbe3Advanced();
          rbe3.IndependentNodeId = drdNode.Id;
          rbe3.IndependentNodeDofs = ResourceStrings.GetText(11667);
          rbe3.Id = bondCalculator.GetNewElementId();
          bondCalculator.AddElement(rbe3 as AnalysisElemBase, rbe3.Id);

          foreach (KeyValuePair<int, string> connectedNode in connectedNodes)
          {
            // Every dependent node gets weight 1; a lone node takes the same DOF text as the
            // independent node, and otherwise takes the text stored at 108.
            rbe3.AddDependentNode(connectedNode.Key, 1d, connectedNodes.Count == 1 ? ResourceStrings.GetText(11667) : connectedNode.Value);
          }

          analysisModel.Rbe3Elements.Add(rbe3);
        }

        // The filter holds this point's entry from 49 and matches fixing devices and supports
        // against it.
        if (model2D.Domain.Children.OfType<FixingDevicePoint2D>().Any(filter.IsFixingEntry))
        {
          IEnumerable<PointSupport2D> pointSupports = model2D.Domain.Supports.OfType<PointSupport2D>().Where(filter.IsSupportEntry);
          if (pointSupports.Any())
          {
            IDictionary<SupportDirrection, bool> restraints = new Dictionary<SupportDirrection, bool>();
            restraints.Add(SupportDirrection.Ux, true);
            restraints.Add(SupportDirrection.Uy, true);
            restraints.Add(SupportDirrection.Rz, true);

            double stiffness = 0d;
            if (isAnalysisModelChanged || !pointReinforcements.ContainsKey(point2D))
            {
              IList<MemberPart2D> memberParts = pointMemberLists[point2D];
              foreach (MemberPart2D memberPart2D in memberParts)
              {
                stiffness += memberPart2D.Material.E * memberPart2D.Thickness;
              }
              // Averages E times thickness over the member parts; for example, E 30000 with
              // thicknesses 0.2 and 0.3 gives (6000 + 9000) / 2 = 7500, and 750000 after the
              // factor at 196.
              stiffness /= memberParts.Count;
            }
            else
            {
              // The reinforcement case sums E times area without averaging.
              foreach (IReinforcement2D reinforcement2D in pointReinforcements[point2D])
              {
                stiffness += reinforcement2D.Material.E * reinforcement2D.Area;
              }
            }
            stiffness *= 100d;

            IDictionary<SupportDirrection, double> springs = new Dictionary<SupportDirrection, double>();
            springs.Add(SupportDirrection.Ux, stiffness);
            springs.Add(SupportDirrection.Uy, stiffness);
            springs.Add(SupportDirrection.Rz, stiffness);

            // The separate support node sits at the same coordinates and is linked to drdNode by
            // springs of equal stiffness in Ux, Uy and Rz.
            Node supportNode = new Node(drdNode.X, drdNode.Y, drdNode.Z);
            supportNode.Id = ++nodeCounter;
            analysisModel.Nodes.Add(supportNode);

            CreateSupportSprings(restraints, drdNode.Id, supportNode.Id, springs);

            foreach (PointSupport2D pointSupport in pointSupports)
            {
              supportNodes.Add(pointSupport, new List<Node> { supportNode });
            }
          }
        }
      }

      // The mesher exists only if it was created at 41.
      if (meshManager != null)
      {
        meshManager.Release();
      }

      // Recomputes the counter from the final node set, which accounts for nodes added for
      // supports and nodes removed at 151.
      nodeCounter = analysisModel.Nodes.Count > 0
        ? analysisModel.Nodes.Max(DelegateCache.ForceSelectors.GetNodeIdentifier)
        : 0;
    }
  }
}

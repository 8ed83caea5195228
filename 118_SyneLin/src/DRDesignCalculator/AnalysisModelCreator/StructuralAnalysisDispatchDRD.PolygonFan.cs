/*
 * Builds a fan triangulation of a regular polygon and, for segment lines linked to connection
 * parts, ties the mesh nodes gathered along each line to one new node through an Rbe2 constraint.
 * DispatchStructuralAnalysis walks the segment lines, gathers the nodes and elements of each
 * linked member part from memberPartValues, discretizes the line geometry and collects the indices
 * of mesh nodes found around each discretized point. Reinforcement connections whose group nodes
 * all lie in that set get a fresh concrete node, and the collected indices become the dependent
 * nodes of the constraint. New node ids come from incrementing the shared nodeCounter, so they
 * never repeat within a run.
 */
using AnalysisModel;
using CI.Geometry2D;
using IdeaMesher;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
  public partial class StructuralAnalysisDispatchDRD
  {
    #region Private methods
    /// <summary>
    /// Fills pList with the centre followed by the corner points, and tList with index triples that
    /// all share the centre (index 0); with cnt = 4 and angle 90 there are five points and
    /// triangles (0,1,2), (0,2,3), (0,3,4), (0,4,1).
    /// </summary>
    private void TriangulateRegularPolygon(System.Windows.Point centerPoint, double radius, int cnt, out double area, out IList<System.Windows.Point> pList, out IList<CI.Geometry2D.Triangulation2D.Triangle2D> tList)
    {
      pList = new List<System.Windows.Point>();
      tList = new List<CI.Geometry2D.Triangulation2D.Triangle2D>();

      // Fewer than two corners leaves both lists empty and area zero.
      if (cnt < 2)
      {
        area = 0;
        return;
      }

      double angle = 360.0 / cnt;

      System.Windows.Vector vZero = new System.Windows.Vector(radius, 0);
      System.Windows.Point start = centerPoint + vZero;

      System.Windows.Vector vend = vZero.Rotate(angle);
      System.Windows.Point end = centerPoint + vend;

      var side = start - end;

      var a = vZero.Length;
      var b = vend.Length;
      var c = side.Length;
      // Heron's formula gives the area s of one fan triangle from its two radius sides and one
      // polygon side; area then receives the reciprocal of s times cnt.
      var p = (a + b + c) / 2;
      var s = Math.Sqrt(p * (p - a) * (p - b) * (p - c));
      area = 1 / (s * cnt);

      pList.Add(centerPoint);
      pList.Add(start);
      for (int i = 0; i < cnt; i++)
      {
        // The last corner is not added again, because the final triangle closes back onto the
        // start point at index 1.
        if (i != cnt - 1)
        {
          vend = vZero.Rotate((i + 1) * angle);
          end = centerPoint + vend;
          pList.Add(end);
        }

        CI.Geometry2D.Triangulation2D.Triangle2D t = new CI.Geometry2D.Triangulation2D.Triangle2D(0, i + 1, (i == cnt - 1) ? 1 : (i + 2));

        tList.Add(t);
      }
    }

    private void DispatchStructuralAnalysis()
    {
      // One discretizator is reused for all lines; its radius is reset before each line is
      // discretized.
      var mat = new CI.Geometry2D.PolyLine2DDiscretizator();

      mat.SetRadius(analysisSetup.RadiusForZeroMeshSize);
      mat.SetStandardMeshSize(analysisSetup.RadiusForStandardMeshSize);
      mat.SetMaximalMeshSize(analysisSetup.RadiusForStandardMeshSize * 2);

      IDictionary<int, IDictionary<int, int>> matDict = new Dictionary<int, IDictionary<int, int>>();

      foreach (SegmentLine2D l in ((System.Collections.IEnumerable)model2D.Items.SegmentsLines).OfType<SegmentLine2D>())
      {
        bool isCp = l.IsLineCoupler(nonConformities);

        IDictionary<MemberPart2D, IList<ConnectionLineSegment>> cpDict = l.LinkLineToConn(model2D.Items);

        if (cpDict != null)
        {
          if (cpDict.Count <= 0)
            continue;

          // matDict groups, per start point id, the new node id created for each line that starts
          // there.
          if (!matDict.TryGetValue(l.StartPoint.Id, out IDictionary<int, int> diamDict))
          {
            diamDict = new Dictionary<int, int>();
            matDict[l.StartPoint.Id] = diamDict;
          }

          int meshNumber = 0;
          // mFact takes the smallest first Area() component of the linked parts; if no part is
          // found in memberPartValues it stays double.MaxValue.
          double mFact = double.MaxValue;
          List<CI.Geometry3D.IPoint3D> addNodes = new List<CI.Geometry3D.IPoint3D>();
          List<AnalysisModel.IFemElement2D> cpC = new List<AnalysisModel.IFemElement2D>();

          foreach (var x in cpDict)
          {
            if (this.memberPartValues.TryGetValue(x.Key, out MeshInputModel v))
            {
              var ca = v.Geometry.Area();
              mFact = Math.Min(mFact, ca.Item1);

              // Except keeps addNodes free of nodes already added by an earlier part.
              addNodes.AddRange(v.Nodes.Except(addNodes));

              cpC.Add(v.Element);
            }
          }

          mat.SetRadius(mFact);

          CI.Geometry2D.IPolygon2D polygon = new CI.Geometry2D.Polygon2D();
          mat.Discretize(l.Geometry, ref polygon, null);

          // The constraint is built only when at least one part supplied both nodes and an
          // element.
          if (addNodes.Count >= 1)
          {
            if (cpC.Count >= 1)
            {
              AnalysisFreeLoad mesh = new AnalysisFreeLoad(addNodes, cpC, 2);

              HashSet<int> ints = new HashSet<int>();

              foreach (System.Windows.Point p in polygon)
              {
                CI.Geometry3D.IPoint3D p3D = Converter.ToPoint3D(Converter.ToPoint(p));
                int gr = mesh.GetContainingGroup(p3D, 1, 2);
                // Every node in the group that passes Equal(1e-5) adds its index to ints; the set
                // ignores duplicates from neighbouring points.
                IList<ForceInNode> nodes = mesh.GetAll2DElementsInGroup(2, 1e-5);
                foreach (ForceInNode n in nodes)
                {
                  if (n.Equal(1e-5))
                  {
                    bool b2 = ints.Add(n.GetNodeIndex());
                  }
                }

                // Group 2 is cleared after each query so results from one point do not carry into
                // the next.
                mesh.ClearGroup(2);
              }

              foreach (var conn in concreteReinforcementTuples)
              {
                int grp = mesh.GetContainingGroup(conn.Item1, 1, 2);
                IList<ForceInNode> nodes = mesh.GetAll2DElementsInGroup(2, 1e-5);

                // isInside is true only when the group has nodes and none that passes Equal is
                // missing from ints; an empty group leaves it false.
                bool isInside = false;
                foreach (ForceInNode n in nodes)
                {
                  isInside = true;
                  if (n.Equal(1e-5))
                  {
                    if (!ints.Contains(n.GetNodeIndex()))
                    {
                      isInside = false;
                      break;
                    }
                  }
                }

                if (isInside)
                {
                  Node tmpNode = new Node(conn.Item1.X, conn.Item1.Y, 0);

                  // Pre-incrementing nodeCounter gives the new concrete node an id not used
                  // before.
                  int tmpNodeId = ++nodeCounter;
                  tmpNode.Id = tmpNodeId;

                  analysisModel.Nodes.Add(tmpNode);

                  conn.Item2.ClearConcreteNodes();
                  conn.Item2.AddConcreteNode(tmpNode.Id, 1);

                  // Only the end of the Item3 element that matches the reinforcement node is
                  // rewired; if neither end matches, Item3 keeps its concrete nodes.
                  if (conn.Item2.ReinforcementNode == conn.Item3.StartNode)
                  {
                    conn.Item3.ClearStartConcreteNodes();
                    conn.Item3.AddStartConcreteNode(tmpNode.Id, 1);
                  }
                  else if (conn.Item2.ReinforcementNode == conn.Item3.EndNode)
                  {
                    conn.Item3.ClearEndConcreteNodes();
                    conn.Item3.AddEndConcreteNode(tmpNode.Id, 1);
                  }

                  bool added = ints.Add(conn.Item1.Id);
                  ints.Add(tmpNode.Id);
                }

                mesh.ClearGroup(2);
              }

              mesh.Validate();

              System.Windows.Point pt = l.StartPoint.Position;

              double xCur = pt.X;
              pt = l.StartPoint.Position;
              // The independent node of the constraint sits at the line's start point, and
              // segmentNodes and diamDict record it for this line.
              var nodeNew = new Node(xCur, pt.Y, 0);
              int cntTmpNode = ++nodeCounter;
              nodeNew.Id = cntTmpNode;

              analysisModel.Nodes.Add(nodeNew);

              segmentNodes[l] = nodeNew;

              meshNumber = nodeNew.Id;
              diamDict[l.Id] = meshNumber;

              AnalysisModel.Rbe2 rbe2 = new AnalysisModel.Rbe2();
              rbe2.SetNodeIndepnt(meshNumber);
              // Every index gathered in ints, including the new concrete nodes, becomes a
              // dependent node of this Rbe2.
              rbe2.SetDepntNodes(ints.ToList());
              rbe2.SetName(ResourceStrings.GetText(11667));
              rbe2.SetId(bondCalculator.GetNextId());
              bondCalculator.Register(rbe2, rbe2.GetId());

              analysisModel.ConstraintMembers.Add(rbe2);
            }
          }
        }
      }
    }
    #endregion
  }
}

/*
 * Measures how much of each wall finite element lies inside each 2D region, and hands out node ids
 * while recording which elements attach to each node. CalculateElementSharedArea looks up node
 * coordinates by id. Elements with every node inside a region get a share of 1.0 straight away,
 * and the rest are clipped against the region to find the covered fraction of their area.
 * CreateMidNode either makes one copy of an original node, adds it to the analysis model and
 * records the mapping both ways, or reuses the given id. In both cases it appends the element to
 * that node's element list. The caller keeps the mapping and coordinate dictionaries across calls
 * as shared state.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
  public partial class StructuralAnalysisDispatchDRD
  {
    /// <summary>
    /// Every region gets an entry in the result, even if its list is empty. Only entries keyed by
    /// Wall2D add elements, so other member parts never appear.
    /// </summary>
    private IDictionary<IRegion2D, IList<Tuple<IFemElement2D, double>>> CalculateElementSharedArea(IList<IRegion2D> regions,
      IDictionary<SyneLin.DRDesign.MemberPart2D, MeshInputModel> elements,
      IDictionary<int, Point> nodesCoordsDictionary)
    {
      var result = new Dictionary<IRegion2D, IList<Tuple<IFemElement2D, double>>>();

      // Scale factor handed to the clipper, which works on integer coordinates in the Clipper
      // library, so small coordinate differences survive rounding.
      double SCALE = 10000000.0;
      ClipperController clp = new ClipperController(5, SCALE, true)
      {
        SubjectFillType = PolyFillType.pftNonZero,
        ClipFillType = PolyFillType.pftNonZero
      };

      foreach (var region in regions)
      {
        var list = new List<Tuple<IFemElement2D, double>>();

        var point = new PointInsideRegion2D(region);

        foreach (var kvp in elements)
        {
          if (kvp.Key is Wall2D)
          {
            var connectivities = new Dictionary<int, Node>();
            // Collects the group's nodes lying inside the region within 1e-05. A node id missing
            // from nodesCoordsDictionary throws KeyNotFoundException.
            foreach (IPoint3D p in kvp.Value.Nodes)
            {
              Node n = p as Node;
              Point pp = nodesCoordsDictionary[n.Id];
              if (point.IsInside(ref pp, 1e-05))
              {
                connectivities.Add(n.Id, n);
              }
            }
            foreach (IFemElement2D el in kvp.Value.Elements)
            {
              bool c0 = connectivities.ContainsKey(el.Node1Id);
              bool c1 = connectivities.ContainsKey(el.Node2Id);
              bool c2 = connectivities.ContainsKey(el.Node3Id);
              // For triangles this reuses the first three flags, so only c0, c1 and c2 decide the
              // test below.
              bool c3 = el.IsQuad ? connectivities.ContainsKey(el.Node4Id) : c0 || c1 || c2;
              if (c0 && c1 && c2 && c3)
              {
                list.Add(Tuple.Create(el, 1.0));
              }
              else
              {
                clp.AddRegion(region, PolyType.ptSubject);
                IPolygon2D polygon = new Polygon2D();

                Point pt0 = nodesCoordsDictionary[el.Node1Id];
                polygon.Add(pt0);
                Point pt1 = nodesCoordsDictionary[el.Node2Id];
                polygon.Add(pt1);
                Point pt2 = nodesCoordsDictionary[el.Node3Id];
                polygon.Add(pt2);
                Point pt4;
                double area = 0.0;
                if(el.IsQuad)
                {
                  pt4 = nodesCoordsDictionary[el.Node4Id];
                  polygon.Add(pt4);
                  // Shoelace formula over the four corners in order. For example, corners (0,0),
                  // (2,0), (2,1), (0,1) give 0.5*(0+2+2+0) = 2.
                  area = 0.5 *
                  (
                    pt0.X * (pt1.Y - pt4.Y)
                    + pt1.X * (pt2.Y - pt0.Y)
                    + pt2.X * (pt4.Y - pt1.Y)
                    + pt4.X * (pt0.Y - pt2.Y)
                  );
                }
                else
                {
                  area = 0.5 * 
                  (
                    pt0.X * pt1.Y 
                    + pt1.X * pt2.Y 
                    + pt2.X * pt0.Y 
                    - pt0.X * pt2.Y 
                    - pt1.X * pt0.Y 
                    - pt2.X * pt1.Y
                  );
                }
                // The sign depends on whether the nodes run clockwise or counter-clockwise, so
                // only the magnitude is kept.
                area = area > 0.0 ? area : -area;

                polygon.Simplify();

                clp.AddWall(polygon, PolyType.ptClip);

                IEnumerable<IPolygon2D> intersectedPolygons = clp.ExecuteIntersection();
                var intersectedArea = 0.0;

                // Sums the areas of all pieces the intersection returns, since a region can split
                // an element into several parts.
                foreach (IPolygon2D intersectedPolygon in intersectedPolygons)
                {
                  intersectedPolygon.Simplify();
                  Characteristics char2d = default(Characteristics);
                  intersectedPolygon.GetCharacteristics(ref char2d);
                  intersectedArea += char2d.A;
                }
                clp.ClearClip();

                // Share of the element inside the region. For example, 0.5 intersected over an
                // area of 2 gives 0.25.
                list.Add(Tuple.Create(el, intersectedArea / area));
              }
            }
          }
        }

        result.Add(region, list);
      }

      return result;
    }

    private int CreateMidNode(IFemElement2D createAfter, int createFirst, IDictionary<int, int> originalNodeIdsToidCreatedDictionary, IDictionary<int, int> idOriginalcreatedNodesDictionary, IDictionary<int, Point> nodesCoordsDictionary, IDictionary<int, IList<IFemElement2D>> nodeToFEDictionary, bool fillIFEListDictionary)
    {
      int midNodeId = 0;
      IList<IFemElement2D> listOfFEAttachedToMidNodId;

      if (fillIFEListDictionary)
      {

        // A copy is made only once per original node. Later calls for the same createFirst reuse
        // the stored id.
        if (!idOriginalcreatedNodesDictionary.TryGetValue(createFirst, out midNodeId))
        {
          var midNode = new Node(analysisModel.Nodes[createFirst] as Point3D);
          HelperMethods.SetValuesForNewNodeCoordinatesDictionary(midNode, (1 * Tolerance));

          // Pre-increment gives the copy the next unused id. For example, a counter of 120 yields
          // id 121.
          midNodeId = ++nodeCounter;
          midNode.Id = midNodeId;

          analysisModel.Nodes.Add(midNode);

          // Reverse mapping from the copy back to its original id.
          originalNodeIdsToidCreatedDictionary.Set(midNode.Id, createFirst);

          nodesCoordsDictionary[midNode.Id] = new Point(midNode.X, midNode.Y);
          midNodeId = midNode.Id;

          idOriginalcreatedNodesDictionary.Set(createFirst, midNodeId);
        }

        if (!nodeToFEDictionary.TryGetValue(midNodeId, out listOfFEAttachedToMidNodId))
        {
          listOfFEAttachedToMidNodId = new List<IFemElement2D>();
          nodeToFEDictionary.Set(midNodeId, listOfFEAttachedToMidNodId);
        }

        listOfFEAttachedToMidNodId.Add(createAfter);
      }
      else
      {
        // No copy is made here. The original id itself collects the attached elements.
        midNodeId = createFirst;

        if (!nodeToFEDictionary.TryGetValue(midNodeId, out listOfFEAttachedToMidNodId))
        {
          listOfFEAttachedToMidNodId = new List<IFemElement2D>();
          nodeToFEDictionary.Set(midNodeId, listOfFEAttachedToMidNodId);
        }

        listOfFEAttachedToMidNodId.Add(createAfter);
      }

      // Returns either the copy's id or createFirst unchanged.
      return midNodeId;
    }
  }
}

/*
 * Turns raw 2D element results into per-node check values, and finds sample points inside finite
 * elements. CollectElementResults walks the entries of the first result type. At each node it
 * gathers the entries of all types, evaluates the check (or reads a stored design ratio) and
 * writes it into value slot 0. It then reduces each node's values per element id, writes the
 * reduced value back, and tracks a low and a high value in two cloned nodes.
 * GetGaussIntegrationPoints picks edge-based Gauss points for quadrilaterals and triangles, and
 * cell centroids for polygon elements.
 */
using System.Windows;

namespace SyneLin.DRDesignCalculator.Check
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using SyneLin.DRDesignCalculator.Result;
  using AM = AnalysisModel;
  using SyneLin.DRDesign;

  public static partial class CheckValue2DTools
  {
    /// <summary>
    /// The lists in results must run in parallel, because the same indexes i and gp are read from
    /// every result type. a2iElementId must hold each InternalId, or the lookup throws. The
    /// returned members are the first type's entries, changed in place.
    /// </summary>
    private static IEnumerable<ResultElement2D> CollectElementResults(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> results, IDictionary<int, int> a2iElementId,
      CheckValue2D item, string unityCheckPath, IDRDResultNonLinear result, DRCalcCase @case, bool invertRange,
      out ResultElement2DNode minES2D, out ResultElement2DNode minESP2D)
    {
      Dictionary<ResultElement2DNode, List<double>> limit2DValues;
      List<double> yValues;
      minES2D = null;
      minESP2D = null;

      IDRModel2D model = result.DRDesign.GetDRModel2D();

      var analysisModel = result.GetAnalysisModel();

      IList<ResultElement2D> members = new List<ResultElement2D>();

      // Values are grouped per mapped element id. Nodes are keyed with NodeEqualityComparer, so
      // equal nodes from several result entries share one list.
      var dicts = new Dictionary<int, Dictionary<ResultElement2DNode, List<double>>>();
      var rt = results.Keys.First();

      for (int i = 0; i < results[rt].Count; ++i)
      {
        ResultElement2D res = results[rt][i];
        int id = a2iElementId[res.InternalId];

        if (!dicts.TryGetValue(id, out limit2DValues))
        {
          limit2DValues = new Dictionary<ResultElement2DNode, List<double>>(new ResultElement2DTools.NodeEqualityComparer());
          dicts.Add(id, limit2DValues);
        }

        MemberPart2D el = model.MemberParts2DMesh.OfType<MemberPart2D>().FirstOrDefault(p => p.MeshItem.ID == AnalysisModelTools.GetMesh2DElement(analysisModel, res.InternalId).ID);
        el.EnsureHas2DResults();

        for (int gp = 0; gp < res.Value.Count; gp++)
        {
          var resgp = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
          foreach (var type in results.Keys)
            resgp.Add(type, results[type][i].Value[gp]);

          // GetResult always runs. When unityCheckPath is set, its value is then replaced by the
          // design ratio stored under that path, or 0 if there is none.
          double cs = item.GetResult(resgp, el, model, @case);
          if (!string.IsNullOrEmpty(unityCheckPath))
          {
            if (!item.DesignRatio.TryGetValue(unityCheckPath, out cs))
              cs = 0;
          }

          if (!limit2DValues.TryGetValue(res.Value[gp], out yValues))
          {
            yValues = new List<double>();
            limit2DValues.Add(res.Value[gp], yValues);
          }

          // Slot 0 first gets the raw check value; the second pass overwrites it with the reduced
          // value.
          res.Value[gp].SetValue(0, (float)cs);
          yValues.Add(cs);
        }

        members.Add(res);
      }

      foreach (var item1 in dicts)
      {
        foreach (var val in item1.Value)
        {
          double maxVal = 0;
          bool first = true;

          // Each branch keeps its value with its own sign: the inverted range (maximum) keeps the
          // largest magnitude, e.g. -0.8 wins over 0.5, the other the smallest. A NaN stops the
          // scan, so only values before it count.
          foreach (var v in val.Value)
          {
            if (double.IsNaN(v)) // nan
              break;

            if (first)
            {
              maxVal = v;
              first = false;
            }
            else if (invertRange)
            {
              if (Math.Abs(v) > Math.Abs(maxVal))
                maxVal = v;
            }
            else if (Math.Abs(maxVal) > Math.Abs(v))
              maxVal = v;
          }

          if (double.IsNaN(maxVal)) // nan
            break;

          // The reduced value goes to the front, so res[0] in the second pass reads it while the
          // raw values follow.
          val.Value.Insert(0, maxVal);
        }

        foreach (var mem in members)
        {
          if (a2iElementId[mem.InternalId] == item1.Key)
          {
            foreach (var resnode in mem.Value)
            {
              List<double> res;
              if (item1.Value.TryGetValue(resnode, out res))
              {
                // Every entry that shares this node gets the same reduced value in slot 0.
                resnode.SetValue(0, (float)res[0]);

                if (minES2D == null)
                  minES2D = resnode.Clone() as ResultElement2DNode;
                else
                {
                  double lowValue = res[0];
                  // A NaN ends the loop over this member's remaining nodes, not just this node.
                  if (double.IsNaN(lowValue))
                    break;

                  // minES2D keeps the lowest reduced value seen, and minESP2D below keeps the
                  // highest, starting from the first matching node.
                  float currentMin = minES2D[0];
                  if (float.IsNaN(currentMin))
                    break;

                  if (lowValue < currentMin)
                    minES2D.SetValue(0, (float)lowValue);
                }

                if (minESP2D == null)
                  minESP2D = resnode.Clone() as ResultElement2DNode;
                else
                {
                  double highValue = res[0];
                  if (double.IsNaN(highValue))
                    break;

                  float currentMax = minESP2D[0];
                  if (float.IsNaN(currentMax))
                    break;

                  if (highValue > currentMax)
                    minESP2D.SetValue(0, (float)highValue);
                }
              }
            }
          }
        }
      }

      return members;
    }

    public static IList<System.Windows.Point> GetGaussIntegrationPoints(AnalysisModel.IAnalysisElemBase elem, IDictionary<int, Point> mapNodes, IDictionary<int, Point> mapPoints)
    {
      var elem2d = elem as AnalysisModel.IFemElement2D;
      if (elem2d != null)
      {
        // Quadrilateral and triangle elements get Gauss points built from their edges.
        return GetSubdividedGaussPoints(elem2d, mapNodes);
      }

      var elem2dpoly = elem as AnalysisModel.IFemElement2DPoly;
      if (elem2dpoly != null)
      {
        return ListCellCentroids(elem2dpoly, mapNodes, mapPoints);
      }

      // Element kinds other than the two handled ones are rejected.
      throw new ArgumentException($"{nameof(elem)} not supported");
    }

    static IList<Point> GetSubdividedGaussPoints(AnalysisModel.IFemElement2D elem2d, IDictionary<int, Point> mapNodes)
    {
      List<System.Windows.Point> res = new List<Point>();

      // Size of control area
      double kf = (1d - (1d / Math.Sqrt(3d))) / 2d;           // Gauss points on edge

      // edge points
      Point p1 = mapNodes[elem2d.GetNodeIds()[0]];
      // Node order sets the edges 1-2, 2-3, 3-4 and 4-1, and every node id must be in mapNodes.
      Point p2 = mapNodes[elem2d.GetNodeIds()[1]];
      Point p3 = mapNodes[elem2d.GetNodeIds()[2]];
      Vector vec12 = p2 - p1;
      Point p1k = p1 + (vec12 * kf);
      Point p2k = p1 + ((1d - kf) * vec12);

      Vector vec23 = p3 - p2;
      Point p2h = p2 + (vec23 * kf);
      Point p3h = p2 + ((1d - kf) * vec23);

      if (!elem2d.IsTriangle())
      {
        Point p4 = mapNodes[elem2d.GetNodeIds()[3]];
        Vector vec34 = p4 - p3;
        Point p3k = p3 + (vec34 * kf);
        Point p4k = p3 + ((1d - kf) * vec34);

        Vector vec41 = p1 - p4;
        Point p4h = p4 + (vec41 * kf);
        Point p1h = p4 + ((1d - kf) * vec41);

        // Each point is where two lines cross, each joining points on opposite edges. For example,
        // p1k–p4k runs close to edge 4-1 and p2h–p1h close to edge 1-2, so they cross near node 1.
        // The results come in node order 1, 2, 3, 4.
        res.Add(IntersectLines(p1k, p4k - p1k, p2h, p1h - p2h));
        res.Add(IntersectLines(p2k, p3k - p2k, p2h, p1h - p2h));
        res.Add(IntersectLines(p2k, p3k - p2k, p3h, p4h - p3h));
        res.Add(IntersectLines(p1k, p4k - p1k, p3h, p4h - p3h));
      }
      else
      {
        Vector vec31 = p1 - p3;
        Point p3k = p3 + (vec31 * kf);
        Point p1h = p3 + ((1d - kf) * vec31);

        // The triangle case yields three points, one near each corner, from lines joining the edge
        // points.
        res.Add(IntersectLines(p1k, p3h - p1k, p2h, p1h - p2h));
        res.Add(IntersectLines(p2k, p3k - p2k, p2h, p1h - p2h));
        res.Add(IntersectLines(p2k, p3k - p2k, p3h, p3h - p1k));
      }

      return res;
    }
  }
}

/*
 * Computes a crack angle for each requested node as a weighted mean of principal-strain angles
 * over the elements around it, each contribution weighted by the first principal strain.
 * GetAngleOfCracks2 finds neighbouring elements by scanning every 2D element of the result and
 * queries concrete results one element at a time. GetAngleOfCracksLin reads the linear result from
 * the result provider and uses only the entry for the node itself. A node is left out when
 * Utils.Compare matches its total weight with 1e-9.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
  public static partial class CheckValue2DTools
  {
    public static IDictionary<int, double> GetAngleOfCracks2(IDRDResult result, IDictionary<int, IList<IFemElement2D>> nodes, int index)
    {
      var resultAnglesOfCracks = new Dictionary<int, double>();

      foreach (var node in nodes)
      {
        // One set holds each element's ResultId together with its Node4Id, Node6Id and, for
        // quadrilaterals, Node7Id; it is used both to pick neighbouring elements and to pick node
        // results.
        var resultIds = new HashSet<int>();
        IList<IFemElement2D> elementsWithNode;
        foreach (var element in node.Value)
        {
          resultIds.Add(element.ResultId);
          resultIds.Add(element.Node4Id);
          resultIds.Add(element.Node6Id);
          if (element.IsQuadrilateral)
          {
            resultIds.Add(element.Node7Id);
          }
        }

        elementsWithNode = new List<IFemElement2D>();
        // An element is taken if any of its ids is in the set, and Node7Id is checked only for
        // quadrilaterals.
        foreach (var element in result.Elements2D.Values)
        {
          if (resultIds.Contains(element.ResultId) ||
              resultIds.Contains(element.Node4Id) ||
              resultIds.Contains(element.Node6Id))
            elementsWithNode.Add(element);
          else if (element.IsQuadrilateral)
          {
            if (resultIds.Contains(element.Node7Id))
            {
              elementsWithNode.Add(element);
            }
          }
        }

        double sumForAngle = 0;
        double sumForWeight = 0;
        foreach (var element in elementsWithNode)
        {
          var concreteResults = result.GetConcretResults(new List<IFemElement2D> { element }, index);
          foreach (var res in concreteResults)
          {
            foreach (var nodeRes in res.Nodes.Values)
            {
              if (nodeRes == null)
              {
                continue;
              }
              if (resultIds.Contains(nodeRes.NodeId))
              {
                var values = new MainValues(nodeRes[5], nodeRes[6], nodeRes[7]);
                // Example: Strain1 0.002 and Angle -0.3 add 0.002 × (0.3 + π/2) ≈ 0.00374 to the
                // angle sum and 0.002 to the weight.
                sumForAngle += values.Strain1 * (Math.Abs(values.Angle) + Math.PI / 2);
                sumForWeight += values.Strain1;
              }
            }
          }
        }

        if (!tricad.geometry2d.Utils.Compare(sumForWeight, 1e-9))
          resultAnglesOfCracks[node.Key] = sumForAngle / sumForWeight;
      }

      return resultAnglesOfCracks;
    }

    public static IDictionary<int, double> GetAngleOfCracksLin(IDRDResult result, IDictionary<int, IList<IFemElement2D>> nodes, int index)
    {
      var resultAnglesOfCracks = new Dictionary<int, double>();

      var provider = result.ResultProvider;
      // A missing provider or linear result yields an empty dictionary rather than an error.
      if (provider == null)
      {
        return resultAnglesOfCracks;
      }
      var linearResult = provider.Linear;
      if (linearResult == null)
      {
        return resultAnglesOfCracks;
      }

      foreach (var node in nodes)
      {
        // result must implement IDRDResultNonLinear, otherwise the as-cast gives null and reading
        // AllElements throws.
        var elementsWithNode = linearResult.GetElementsWithNodes(node.Value, (result as IDRDResultNonLinear).AllElements.Count + 65536);

        if (elementsWithNode != null)
        {
          double sumForAngle = 0;
          double sumForWeight = 0;

          foreach (var element in elementsWithNode)
          {
            // Only the first non-null node result whose NodeId equals the node key counts per
            // element.
            var nodeRes = element.Nodes.Values.FirstOrDefault(x => x != null && x.NodeId == node.Key);
            if (nodeRes != null)
            {
              var values = new MainValues(nodeRes[5], nodeRes[6], nodeRes[7]);
              sumForAngle += values.Strain1 * (Math.Abs(values.Angle) + Math.PI / 2);
              sumForWeight += values.Strain1;
            }
          }
          if (!tricad.geometry2d.Utils.Compare(sumForWeight, 1e-9))
            resultAnglesOfCracks[node.Key] = sumForAngle / sumForWeight;
        }
      }

      return resultAnglesOfCracks;
    }
  }
}

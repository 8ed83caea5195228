/*
 * Reduces 2D check results to one extreme value per element and tracks the signed range over all
 * elements. For each element, ExtremeValuesInElements gathers the node results of every result
 * type at the same index and evaluates the check value at each node. It keeps the node value of
 * smallest or largest magnitude and writes it into slot 0 of all that element's nodes, changing
 * the input elements in place. The node-based entry points pass the same inputs plus an element
 * map to CollectElementResults.
 */
namespace SyneLin.DRDesignCalculator.Check
{
  using SyneLin.DRDesign;
  using SyneLin.DRDesignCalculator.Result;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Tools for 2d checks value retrieving from dictionary
  /// </summary>
  public static partial class CheckValue2DTools
  {
    /// <summary>
    /// Per element, keeps the node value with the smallest magnitude, as ExtremeValuesInElements
    /// runs with maximum false.
    /// </summary>
    public static IEnumerable<ResultElement2D> MinTheValuesInElement(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, out ResultElement2DNode min, out ResultElement2DNode max)
    {
      return ExtremeValuesInElements(values, checkValue, valueName, result, calcCase, false, out min, out max);

    }

    /// <summary>
    /// Finds min max value from elements
    /// </summary>
    private static IEnumerable<ResultElement2D> ExtremeValuesInElements(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, bool maximum, out ResultElement2DNode min, out ResultElement2DNode max)
    {
      min = null;
      max = null;

      var model = result.GetModelData2D();
      var elements = result.GetElements2D();
      IList<ResultElement2D> resultElements = new List<ResultElement2D>();

      // The first result type's list drives the loop, so values needs at least one key or First
      // throws. Every other type's list is read at the same element and node positions, so all
      // lists must line up.
      var rtFirst = values.Keys.First();
      for (int i = 0; i < values[rtFirst].Count; i++)
      {
        var actualVal = values[rtFirst][i];
        // The member part is the first one whose node ids include this element's node id; it is
        // passed to the check so the value can depend on the part.
        var memberPart = model.MemberParts2D.Values.OfType<MemberPart2D> ().FirstOrDefault(m => m.NodeIds.Contains(actualVal.NodeId));
        System.Diagnostics.Debug.Assert(memberPart != null);

        bool first = true;
        double totalValue = 0;
        for (int j = 0; j < actualVal.Value.Count; j++)
        {
          var actVals = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
          foreach (var rt in values.Keys)
          {
            actVals.Add(rt, values[rt][i].Value[j]);
          }
          double value = checkValue.GetValue(actVals, memberPart, model, calcCase);
          if (!string.IsNullOrEmpty(valueName)) // Quick fix: Some Checks do not return appropriate value, e.g. CsMasonryPl
          {
            // When valueName is set, the value from GetValue is replaced by the value looked up by
            // name for the check's type, or by 0 if the lookup fails.
            if (!CheckValue2D.TryGetValue(checkValue.GetType(), valueName, out value))
              value = 0;
          }
          // For node values 3, -1, 2, minimum mode keeps -1 and maximum mode keeps 3; on equal
          // magnitudes the earlier node wins, and the sign is kept.
          if (first)
          {
            totalValue = value;
            first = false;
          }
          else
          {
            if (maximum)
            {
              if (Math.Abs(value) > Math.Abs(totalValue))
              {
                totalValue = value;
              }
            }
            else
            {
              if (Math.Abs(totalValue) > Math.Abs(value))
              {
                totalValue = value;
              }
            }
          }
        }

        // Overwrites slot 0 of every node in the input element, so the returned elements are the
        // same objects held in values.
        for (int j = 0; j < actualVal.Value.Count; j++)
        {
          actualVal.Value[j].SetValue(0, (float)totalValue);
        }

        resultElements.Add(actualVal);

        // min and max start as clones of the first element's first node, so their other slots come
        // from that node; after that only slot 0 changes, by signed comparison, e.g. totals -1, 3,
        // 2 give min -1 and max 3.
        if (min == null)
          min = actualVal.Value[0].Clone() as ResultElement2DNode;
        else
        {
          float minValue = min.GetValue(0);
          // A NaN here is replaced by the current element's value.
          if (float.IsNaN(minValue) || totalValue < minValue)
            min.SetValue(0, (float)totalValue);
        }

        if (max == null)
          max = actualVal.Value[0].Clone() as ResultElement2DNode;
        else
        {
          float maxValue = max.GetValue(0);
          if (float.IsNaN(maxValue) || totalValue > maxValue)
            max.SetValue(0, (float)totalValue);
        }
      }
      return resultElements;
    }

    /// <summary>
    /// Finds maximum value from nodes
    /// </summary>
    public static IEnumerable<ResultElement2D> MaxTheValuesInNodes(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, IDictionary<int, int> elementMap, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, out ResultElement2DNode min, out ResultElement2DNode max)
    {
      // maximum is true here and false in MinTheValuesInNodes; both forward all inputs unchanged.
      return CollectElementResults(values, elementMap, checkValue, valueName, result, calcCase, true, out min, out max);
    }

    public static IEnumerable<ResultElement2D> MinTheValuesInNodes(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, IDictionary<int, int> elementMap, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, out ResultElement2DNode min, out ResultElement2DNode max)
    {
      return CollectElementResults(values, elementMap, checkValue, valueName, result, calcCase, false, out min, out max);
    }
  }
}

/*
 * Draws nonlinear 2D results for member parts into a set of 2D scenes: a stress colour map per
 * element, principal-stress tensor arrows, or both, depending on satType. Element results for the
 * chosen increment are gathered per part, grouped by the value GetPartIndexes returns, and
 * attached to every scene that lists the part. A node only counts where a principal stress passes
 * the tension or pressure limit. Counted nodes are then coloured from the second result set,
 * matched by ResultElement2DNodeComparer. Arrow size comes from the largest element size, and
 * arrow colour limits come from Mxx and Myy extremes for Global or CaseGlobal palettes. A legend
 * scene and the min and max values are returned through the out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnalysisModel;
using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignPresenter
{
  public static partial class DRResult2DPresenter
  {
    /// <summary>
    /// The out values start at zero and null, so every early return leaves no legend and a 0 to 0
    /// range. limitPressureValue is used as a positive magnitude: a compressive stress counts when
    /// it is at or below its negative.
    /// </summary>
    public static void DrawSaTStress2(IDictionary<Scene2D, IList<MemberPart2D>> scenes,
      SaTType satType, IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment,
      double limitPressureValue, double limitTensionValue, double scale, bool onlyCheckedParts, PaletteType paletteType,
      out Scene2D sceneLegend, out double minValue, out double maxValue)
    {
      minValue = 0;
      maxValue = 0;
      sceneLegend = null;

      if (scenes == null) return;

      // Distinct makes a part listed in several scenes be processed once; its elements are still
      // sent to every scene that lists it.
      var parts = scenes.SelectMany(a => a.Value).Distinct();
      IEnumerable<MemberPart2D> validParts = parts;
      if (onlyCheckedParts)
      {
        // ToList fixes the checked subset once, so every later pass over validParts sees the same
        // parts.
        validParts = parts.Where(a => a.IsChecked).ToList();
      }

      if (model == null || validParts == null) { return; }

      if (result == null) { return; }

      // Vertex positions by id, used further down to place each tensor arrow inside its element.
      var nodesById = result.FeModel.Vertices.ToDictionary(a => a.Id, a => (IPoint3D)a);

      // Only elements from GetElementResults are added to these per-scene lists, so an element
      // found only in the second result set belongs to no scene.
      var sceneElemDictAll = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();

      foreach (var item in scenes)
      {
        sceneElemDictAll.Add(item.Key, new List<IAnalysisElemBase>());
      }

      // Maps element id to the value GetPartIndexes gives for the element's part. The dictionaries
      // keyed by nodeId below use this value, so parts that share it also share those
      // dictionaries. Add throws if the same element id is seen twice.
      var elemTypeIndexes = new Dictionary<int, int>();

      var partIndexes = GetPartIndexes(validParts);

      // tenzorsAll feeds the node filter, ellips1All holds the same items for the arrows, and
      // ellipsAll holds the second result set used for colours.
      var tenzorsAll = new List<ResultElement2D>();
      var ellips1All = new List<ResultElement2D>();
      var ellipsAll = new List<ResultElement2D>();

      foreach (var key in validParts)
      {
        var mPart = key;

        var results = result.GetElementResults(mPart, increment);

        if (results != null)
        {
          var elemTypeIndex = partIndexes[mPart];

          foreach (var res in results)
          {
            elemTypeIndexes.Add(res.Element.Id, elemTypeIndex);
          }

          tenzorsAll.AddRange(results);
          ellips1All.AddRange(results.Select(a => a));
        }

        var results2 = result.GetElementResults2(mPart, increment);

        if (results2 != null)
        {
          // Elements of the second set are indexed here only when the first set is missing for
          // this part, so the same id is not added twice.
          if (results == null)
          {
            var elemTypeIndex = partIndexes[mPart];
            foreach (var res in results2)
            {
              elemTypeIndexes.Add(res.Element.Id, elemTypeIndex);
            }
          }

          ellipsAll.AddRange(results2);
        }

        // This is evaluated on each use and yields every scene whose part list holds this part.
        var partScenes = scenes.Where(a => a.Value.Contains(mPart));

        if (results != null)
        {
          foreach (var res in results)
          {
            foreach (var item in partScenes)
            {
              sceneElemDictAll[item.Key].Add(res.Element);
            }
          }
        }
      }

      var tenzorsData = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
      var elemAlgScenes = new List<Tuple<Scene2D, Dictionary<int, ElementValuesBase>>>();

      foreach (var item in sceneElemDictAll)
      {
        tenzorsData.Add(item.Key, new List<KeyValuePair<Point, IList<TenzorData>>>());
        elemAlgScenes.Add(Tuple.Create(item.Key, new Dictionary<int, ElementValuesBase>()));
      }

      var stressConverter = new StressConverter();

      // into and out_ track the largest and smallest plotted value; starting at the infinities
      // lets the first value set both.
      double into = double.NegativeInfinity;

      double out_ = double.PositiveInfinity;

      // NaN marks that no element size has been seen yet.
      double extensometerRatio = double.NaN;

      ResultElement2DNode tenzorMinNode = null, tenzorMaxNode = null;
      ResultElement2DNode ellipsMinNode = null, ellipsMaxNode = null;

      GetExtremeNodes(tenzorsAll, elemTypeIndexes, ref tenzorMinNode, ref tenzorMaxNode);
      GetExtremeNodes(ellipsAll, elemTypeIndexes, ref ellipsMinNode, ref ellipsMaxNode);

      var nodeResultsById = new Dictionary<int, IDictionary<ResultElement2DNode, ResultElement2DNode>>();

      // For each part index, this builds a lookup from a node result to its counterpart in the
      // second result set. Through the comparer, a node from the first set finds the matching node
      // from the second set. A later equal node overwrites an earlier one.
      foreach (var result2D in ellipsAll)
      {
        IDictionary<ResultElement2DNode, ResultElement2DNode> item = null;
        int nodeId = elemTypeIndexes[result2D.Element.Id];

        if (!nodeResultsById.TryGetValue(nodeId, out item))
        {
          item = new Dictionary<ResultElement2DNode, ResultElement2DNode>(new ResultElement2DNodeComparer());
          nodeResultsById.Add(nodeId, item);
        }

        foreach (var result2DNode in result2D.GetNodeRes())
        {
          item[result2DNode] = result2DNode;
        }
      }

      // Per part index: the node results that passed a limit and the stress value picked for each.
      var nodeValues1ById = new Dictionary<int, IDictionary<ResultElement2DNode, float>>();

      // Nodes already judged, per part index. A node is judged once, even when it produced no
      // value.
      var done1 = new Dictionary<int, HashSet<ResultElement2DNode>>();

      foreach (var result2D in tenzorsAll)
      {
        // These are reset per node, so each node is judged by its own values. For example, with a
        // tension limit of 2 and Sigma1 values of 1, 3 and 2.5, the first node gets nothing and the
        // next two get 3 and 2.5.
        MainValues tenzorMax1 = null;
        MainValues tenzorMax2 = null;

        var nodeId = elemTypeIndexes[result2D.Element.Id];

        IDictionary<ResultElement2DNode, float> nodeValuesById = null;

        if (!nodeValues1ById.TryGetValue(nodeId, out nodeValuesById))
        {
          nodeValuesById = new Dictionary<ResultElement2DNode, float>();
          nodeValues1ById.Add(nodeId, nodeValuesById);
        }

        HashSet<ResultElement2DNode> doneById = null;

        if (!done1.TryGetValue(nodeId, out doneById))
        {
          doneById = new HashSet<ResultElement2DNode>();
          done1.Add(nodeId, doneById);
        }

        foreach (var nodeResult in result2D.GetNodeRes())
        {
          tenzorMax1 = null;
          tenzorMax2 = null;

          // Principal stresses and their angles are built from the node's first three values.
          var principleValue = new MainValues(nodeResult.GetValue(0), nodeResult.GetValue(1), nodeResult.GetValue(2));

          // Tension counts only when Sigma1 is positive and at least limitTensionValue, within
          // 1e-10.
          if (principleValue.Sigma1.AlmostGreaterThan(0.0, 1e-10))
          {
            if (principleValue.Sigma1.AlmostGreaterThanOrEqual(limitTensionValue, 1e-10))
            {
              if (tenzorMax1 == null)
              {
                tenzorMax1 = principleValue;
              }

              else if (principleValue.Sigma1.AlmostGreaterThan(tenzorMax1.Sigma1, 1e-10f))
              {
                tenzorMax1 = principleValue;
              }
            }
          }

          // Compression counts only when Sigma2 is negative and at or below -limitPressureValue.
          // For example, with a pressure limit of 3, Sigma2 = -4 qualifies and -2.5 does not.
          if (principleValue.Sigma2.AlmostLessThan(0.0, 1e-10))
          {
            if (principleValue.Sigma2.AlmostLessThanOrEqual(-limitPressureValue, 1e-10))
            {
              if (tenzorMax2 == null)
              {
                tenzorMax2 = principleValue;
              }

              else if (principleValue.Sigma2.AlmostLessThan(tenzorMax2.Sigma2, 1e-10f))
              {
                tenzorMax2 = principleValue;
              }
            }
          }

          // The node is marked done before the checks, so a node that fails them is not tried
          // again from another element.
          if (!doneById.Contains(nodeResult))
          {
            doneById.Add(nodeResult);

            var force = 0f;

            // Compression takes precedence over tension. With a tension limit of 2 and a pressure
            // limit of 3, Sigma1 = 5 and Sigma2 = -4 store -4.
            if (tenzorMax2 != null)
            {
              force = tenzorMax2.Sigma2;

              if (!(force.AlmostLessThan(0.0, 1e-10) && force.AlmostLessThanOrEqual(-limitPressureValue, 1e-10)) &&
                !(force.AlmostGreaterThan(0.0, 1e-10) && force.AlmostGreaterThanOrEqual(limitTensionValue, 1e-10)))
              {
                continue;
              }
            }

            else if (tenzorMax1 != null)
            {
              force = tenzorMax1.Sigma1;

              if (!(force.AlmostLessThan(0.0, 1e-10) && force.AlmostLessThanOrEqual(-limitPressureValue, 1e-10)) &&
                !(force.AlmostGreaterThan(0.0, 1e-10) && force.AlmostGreaterThanOrEqual(limitTensionValue, 1e-10)))
              {
                continue;
              }
            }

            else
            {
              continue;
            }

            // Later code only checks whether this key is present; the colour value itself comes
            // from the second result set.
            nodeValuesById[nodeResult] = force;
          }
        }

        // Tensor-only output needs no colour map, so the element's map is not built.
        if (satType == SaTType.Tenzors) continue;

        {
          var hasValue = false;

          IDictionary<ResultElement2DNode, ResultElement2DNode> nodeResults = null;

          nodeId = elemTypeIndexes[result2D.Element.Id];

          if (!nodeResultsById.TryGetValue(nodeId, out nodeResults))
          {
            nodeResults = new Dictionary<ResultElement2DNode, ResultElement2DNode>(new ResultElement2DNodeComparer());
            nodeResultsById.Add(nodeId, nodeResults);
          }

          ElementValuesBase elemAlgs = null;

          // This branch handles elements with up to four corner edges. Each node value is placed
          // by matching its node index against EdgeAt1 to EdgeAt4.
          var vElemAlg = result2D.Element as IFemElement2D;

          if (vElemAlg != null)
          {
            elemAlgs = new ElementValues();

            foreach (var nodeResult in result2D.GetNodeRes())
            {
              var nodeIndex = nodeResult.GetNodeIndex();

              var vValue = 0f;

              // A node that passed the stress filter marks the element as drawable and takes the
              // second set's value at index 1. Other nodes keep 0.
              if (nodeValuesById.ContainsKey(nodeResult))
              {
                hasValue = true;

                // If no results2 node matches this node under the comparer, the value stays 0.
                ResultElement2DNode nodeResult2;
                if (nodeResults.TryGetValue(nodeResult, out nodeResult2))
                {
                  vValue = nodeResult2.GetValue(1);
                }

                out_ = Math.Min(out_, vValue);
                into = Math.Max(into, vValue);
              }

              // A node index that matches none of the four edges falls into slot 0.
              int nodeIndex2 = 0;
              if (vElemAlg.EdgeAt1 == nodeIndex)
              {
                nodeIndex2 = 0;
              }
              else if (vElemAlg.EdgeAt2 == nodeIndex)
              {
                nodeIndex2 = 1;
              }
              else if (vElemAlg.EdgeAt3 == nodeIndex)
              {
                nodeIndex2 = 2;
              }
              else if (vElemAlg.EdgeAt4 == nodeIndex)
              {
                nodeIndex2 = 3;
              }

              elemAlgs.Set(nodeIndex2, new NodeValue(nodeIndex, vValue));
            }
          }
          else if (result2D.Element is IFemElement2DPoly)
          {
            // For polygon elements, the first node result holds the value for the whole element
            // and the rest are edge values, hence one slot fewer than there are nodes.
            elemAlgs = new ElementPolyValues(result2D.GetNodeRes().Count - 1);

            for (var i = 0; i < result2D.GetNodeRes().Count; i++)
            {
              var nodeResult = result2D.GetNodeRes()[i];

              var nodeIndex = nodeResult.GetNodeIndex();

              var vValue = 0f;

              if (nodeValuesById.ContainsKey(nodeResult))
              {
                hasValue = true;

                ResultElement2DNode nodeResult2;
                if (nodeResults.TryGetValue(nodeResult, out nodeResult2))
                {
                  vValue = nodeResult2.GetValue(1);
                }

                out_ = Math.Min(out_, vValue);
                into = Math.Max(into, vValue);
              }

              if (i == 0)
              {
                (elemAlgs as ElementPolyValues).AllValueNodeAt = new NodeValue(nodeIndex, vValue);
              }

              else
              {
                // Edge slots start at 0 with the second node result, hence i - 1.
                elemAlgs.Set(i - 1, new EdgeValue(nodeIndex, vValue));
              }
            }
          }

          // An element with no qualifying node is left out of every scene's colour map.
          if (hasValue)
          {
            foreach (var item in elemAlgScenes)
            {
              if (sceneElemDictAll[item.Item1].Contains(result2D.Element))
              {
                item.Item2[result2D.Element.Id] = elemAlgs;
              }
            }
          }

        }

      }

      // From here on the range is fixed at 0 to 1, whatever the loop collected, so the infinity
      // checks below leave it unchanged.
      out_ = 0;
      into = 1;

      if (satType != SaTType.Tenzors)
      {
        IDictionary<int, IPoint3D> nodesGridWise = null;
        IDictionary<int, IPoint3D> nodesByIdMesh = null;

        // Node positions come from both FeModel.Points and FeModel.Vertices and are transformed by
        // matrix unless it is the identity.
        if (matrix.IsIdentity)
        {
          nodesGridWise = ((IEnumerable<IPoint3D>)result.FeModel.Points).ToDictionary(a => a.Id, a => a);
          nodesByIdMesh = result.FeModel.Vertices.ToDictionary(a => a.Id, a => (IPoint3D)a);
        }
        else
        {
          Func<IPoint3D, IPoint3D> func = a => TransformPoint(a, matrix);

          nodesGridWise = ((IEnumerable<IPoint3D>)result.FeModel.Points).ToDictionary(a => a.Id, func);
          nodesByIdMesh = ((IEnumerable<IPoint3D>)result.FeModel.Vertices).ToDictionary(a => a.Id, func);
        }

        if (double.IsNegativeInfinity(into))
        {
          into = 0;
        }

        if (double.IsPositiveInfinity(out_))
        {
          out_ = 0;
        }

        foreach (var item in elemAlgScenes)
        {
          CreateVectorsToElemAlgorithms(item.Item1, nodesGridWise, nodesByIdMesh,
            sceneElemDictAll[item.Item1], item.Item2,
            out_, into, 1d, true, 10);
        }

        // Because the range is fixed, into drops to 0 whenever limitTensionValue exceeds 1; for
        // example, a limit of 2 gives a 0 to 0 range. out_ is already 0 either way.
        if (into < limitTensionValue) into = 0f;

        if (out_ > -limitPressureValue) out_ = 0f;

        minValue = out_;
        maxValue = into;
        sceneLegend = CreateLegendScene(out_, into, stressConverter,
          string.Format("", stressConverter.Convert(1d, typeof(string), "", null)), string.Empty, false, -0.005, 16, false);
      }

      // Without a Global or CaseGlobal palette these stay at the infinities and are passed to the
      // tensor presenter unchanged.
      double tenzorNegMax = double.PositiveInfinity;
      double tenzorPosMax = double.NegativeInfinity;

      if (paletteType == PaletteType.Global)
      {
        // The positive and negative extremes are taken from the first positive and first negative
        // entries returned for Mxx. The Myy entries can then widen them.
        var tenzors1 = result.GetMinMax(Element2DValue.Mxx, Element2DValueType.Max, validParts);

        if (tenzors1.Any(a => a.Value.AlmostGreaterThan(0f)))
        {
          tenzorPosMax = tenzors1.First(a => a.Value.AlmostGreaterThan(0f)).Value;
        }

        if (tenzors1.Any(a => a.Value.AlmostLessThan(0f)))
        {
          tenzorNegMax = tenzors1.First(a => a.Value.AlmostLessThan(0f)).Value;
        }

        tenzors1 = result.GetMinMax(Element2DValue.Myy, Element2DValueType.Max, validParts);

        if (tenzors1.Any(a => a.Value.AlmostGreaterThan(0f)))
        {
          tenzorPosMax = Math.Max(tenzorPosMax, tenzors1.First(a => a.Value.AlmostGreaterThan(0f)).Value);
        }

        if (tenzors1.Any(a => a.Value.AlmostLessThan(0f)))
        {
          tenzorNegMax = Math.Min(tenzorNegMax, tenzors1.First(a => a.Value.AlmostLessThan(0f)).Value);
        }
      }

      else if (paletteType == PaletteType.CaseGlobal)
      {
        // This works like the Global case but is limited to the last combination, index
        // ComboCount() - 1.
        var tenzors1 = result.GetMinMax(Element2DValue.Mxx, Element2DValueType.Max, validParts, result.ComboCount() - 1);

        if (tenzors1.Any(a => a.Value.AlmostGreaterThan(0f)))
        {
          tenzorPosMax = tenzors1.First(a => a.Value.AlmostGreaterThan(0f)).Value;
        }

        if (tenzors1.Any(a => a.Value.AlmostLessThan(0f)))
        {
          tenzorNegMax = tenzors1.First(a => a.Value.AlmostLessThan(0f)).Value;
        }

        tenzors1 = result.GetMinMax(Element2DValue.Myy, Element2DValueType.Max, validParts, result.ComboCount() - 1);

        if (tenzors1.Any(a => a.Value.AlmostGreaterThan(0f)))
        {
          tenzorPosMax = Math.Max(tenzorPosMax, tenzors1.First(a => a.Value.AlmostGreaterThan(0f)).Value);
        }

        if (tenzors1.Any(a => a.Value.AlmostLessThan(0f)))
        {
          tenzorNegMax = Math.Min(tenzorNegMax, tenzors1.First(a => a.Value.AlmostLessThan(0f)).Value);
        }
      }

      if (satType != SaTType.Stresses)
      {
        Rect extents = new Rect();

        foreach (var part in validParts)
        {
          if (part.MaterialOnCsSimple2D != null)
          {
            extents.Union(part.MaterialOnCsSimple2D.Cs2D.GetExtents());
          }
        }

        var tenzorPalette = default(TenzorPallete);

        // Only tensor-only mode picks redsonwhite; otherwise the enum's default value is used.
        if (satType == SaTType.Tenzors)
        {
          tenzorPalette = TenzorPallete.redsonwhite;
        }

        ResultElement2DNode centerMinNode = null, centerMaxNode = null;

        GetExtremeNodes(ellips1All, ref centerMinNode, ref centerMaxNode);

        var preDicePoint = new Point();

        foreach (var res in ellips1All)
        {
          // The arrow length scale is the largest Item1 over all elements: the first size replaces
          // NaN, and later sizes can only raise it.
          var elementSize = ElementSizeAtCoordAxisSystem(res.Element, result.FeModel.CoordAxis, nodesById, ref preDicePoint);

          if (double.IsNaN(extensometerRatio))
          {
            extensometerRatio = elementSize.Item1;
          }
          else
          {
            extensometerRatio = Math.Max(extensometerRatio, elementSize.Item1);
          }

          // Arrows use the principal values of the first node result only.
          var nodeRes = res.GetNodeRes().FirstOrDefault();

          var principleValue = new MainValues(nodeRes.GetValue(0), nodeRes.GetValue(1), nodeRes.GetValue(2));

          // The arrow anchor inside the element is moved by matrix when it is not the identity, so
          // it matches the transformed mesh.
          preDicePoint = PointAtCoordAxisSystem(res.Element, result.FeModel.CoordAxis, nodesById);

          if (!matrix.IsIdentity)
          {
            preDicePoint = matrix.Transform(preDicePoint);
          }

          // Sigma2 is drawn when it passes either limit. If it passes neither, the element is
          // skipped entirely, so Sigma1 is only drawn for elements whose Sigma2 passed.
          if (!(principleValue.Sigma2.AlmostLessThan(0.0, 1e-10) && principleValue.Sigma2.AlmostLessThanOrEqual(-limitPressureValue, 1e-10)) &&
            !(principleValue.Sigma2.AlmostGreaterThan(0.0, 1e-10) && principleValue.Sigma2.AlmostGreaterThanOrEqual(limitTensionValue, 1e-10)))
          {
            continue;
          }

          var tensCorr1 = preDicePoint;

          var newData1 = new List<TenzorData>();
          // Each arrow carries its principal direction angle and the stress as converted by
          // ToTenzorValue.
          newData1.Add(new TenzorData(principleValue.Alpha2, (double)ToTenzorValue(principleValue.Sigma2)));

          var tenzor1 = new KeyValuePair<Point, IList<TenzorData>>(tensCorr1, newData1);

          foreach (var item in sceneElemDictAll)
          {
            if (item.Value.Contains(res.Element))
            {
              tenzorsData[item.Key].Add(tenzor1);
            }
          }

          // The same limit test is applied to Sigma1, which is drawn along Alpha1.
          if (!(principleValue.Sigma1.AlmostLessThan(0.0, 1e-10) && principleValue.Sigma1.AlmostLessThanOrEqual(-limitPressureValue, 1e-10)) &&
            !(principleValue.Sigma1.AlmostGreaterThan(0.0, 1e-10) && principleValue.Sigma1.AlmostGreaterThanOrEqual(limitTensionValue, 1e-10)))
          {
            continue;
          }

          var tensCorr2 = preDicePoint;

          var newData2 = new List<TenzorData>();
          newData2.Add(new TenzorData(principleValue.Alpha1, (double)ToTenzorValue(principleValue.Sigma1)));

          var tenzor2 = new KeyValuePair<Point, IList<TenzorData>>(tensCorr2, newData2);

          foreach (var item in sceneElemDictAll)
          {
            if (item.Value.Contains(res.Element))
            {
              tenzorsData[item.Key].Add(tenzor2);
            }
          }
        }

        foreach (var item in tenzorsData)
        {
          // Arrow size is 2.5 times the largest element size; for example, 0.4 gives 1.0. With no
          // elements the ratio stays NaN.
          var tenzorPresenter = TenzorPresenter2D.Create(item.Value, 2.5 * extensometerRatio, scale, tenzorPalette, tenzorNegMax, tenzorPosMax, -0.0003, 1d);

          if (satType == SaTType.Tenzors)
          {
            tenzorPresenter.YeildLineFck(true);
          }

          item.Key.AddElements2(tenzorPresenter);
        }

        // In tensor-only mode into is still 1 from the fixed range, so a tension limit above 1
        // drops it to 0. The legend then uses CheckValueConverter, while min and max are reported
        // as 0 and 1.
        if (satType == SaTType.Tenzors)
        {
          if (into < limitTensionValue) into = 0f;

          if (out_ > -limitPressureValue) out_ = 0f;

          minValue = 0;
          maxValue = 1;

          var valueConverter = new CheckValueConverter();

          sceneLegend = CreateLegendScene(out_, into, valueConverter,
            string.Format("", stressConverter.Convert(1d, typeof(string), "", null)), string.Empty, false, -0.005, 16, false);
        }
      }
    }
  }
}

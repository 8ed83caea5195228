/*
 * Draws a check-value diagram on a set of 2D scenes for the member parts they show. The parts are
 * gathered from every scene, and the requested check value is mapped to result-reader indices
 * grouped by result type. For each part and each result type, the result elements at the given
 * increment are collected, along with a map from element id to part id. The location mode then
 * picks the diagram builder. The builder's output goes to DRResult2DPresenter.BuildResultScene,
 * which also returns the legend scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;
using CI.Common.UnitConverters;
using CI.Geometry2D.Load;
using CI.Geometry3D.Load;
using CI.HelpFile;
using CI.SceneDrw2D;
using CI.Presentation2D.SceneElements;
using CI.Presentation2D.Animations;
using CI.GraphicModel.Common.Utils;
using CI.DataModel.Math3D;
using CI.DataModel.Math2D;
using CI.Common.Utils;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using CI.Utils.Services;
using System;
using CI.Utils.Interface;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesign;
using System.Windows.Controls;
using SyneLin.DRDesignPresenter.LoadPresenter;
using SyneLin.DRDesignPresenter.Converters;
using CI.Geometry3D;
using CI.Presentation2D;
using CI.Presentation2D.SelectStrategies;
using CI.Geometry2D;
using AnalysisModel;

namespace SyneLin.DRDesignPresenter
{
  public static partial class DRCheck2DPresenter
  {
    private const double NegativeTolerance = -0.004;

    public static void DrawPartValue(IDictionary<Scene2D, IList<MemberPart2D>> scenes, CheckValue2D value, string valueName
     , IValueConverter valueConverter, TypeLocationResult2D location, bool deformed
     , IDRModel2D model, IDRDResultNonLinear result, Matrix matrix
     , int increment, bool onlyCheckedParts, PaletteType paletteType, string sceneLabel
     , out Scene2D sceneLegend)
    {
      // The legend stays null on every early return, so callers must allow for no legend.
      sceneLegend = null;
      if (scenes == null)
        return;
      // A part shown in several scenes is taken once, so its results are not fetched twice.
      IEnumerable<MemberPart2D> parts = scenes.SelectMany(s => s.Value).Distinct();
      if (onlyCheckedParts)
      {
        // ToList fixes the filtered set, because parts is enumerated several times below.
        parts = parts.Where(p => p.Checked).ToList();
      }
      if (model == null || parts == null || result == null)
        return;
      // Each entry maps a value name to a result type and an index within that type. An empty or
      // null map means the value has nothing to read, so nothing is drawn.
      IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> idxValues = ConvertHelper.CheckValue2DToReaderIndex(value);
      if (idxValues == null || idxValues.Count == 0)
        return;
      var idxValuesByResult = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
      // Entries with a negative result type are dropped. The rest are grouped by type, so each
      // type is read once per part. Example: {a:(T1,0), b:(T1,1), c:(T2,0)} gives T1:[(a,0),(b,1)]
      // and T2:[(c,0)].
      foreach (var idxValueGroup in idxValues.Where(v => v.Value.Item1 >= 0).GroupBy(v => v.Value.Item1))
      {
        IList<Tuple<string, int>> idxValue = new List<Tuple<string, int>>();
        foreach (var idx in idxValueGroup)
        {
          idxValue.Add(Tuple.Create(idx.Key, idx.Value.Item2));
        }
        var valueParam = Tuple.Create(idxValueGroup.Key, idxValue); 
        idxValuesByResult.Add(valueParam);
      }

      IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> resultElements = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();
      IDictionary<Scene2D, IList<IAnalysisElemBase>> sceneElements = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();
      foreach (var sceneElement in scenes)
      {
        sceneElements.Add(sceneElement.Key, new List<IAnalysisElemBase>());
      }
      // Maps analysis element id to owning part id. The quarter, element-and-node and all-values
      // builders use it to relate elements back to their part.
      IDictionary<int, int> outOfPlaneDefMemberElementMap = new Dictionary<int, int>();

      IDictionary<MemberPart2D, int> idMemberPart = parts.ToDictionary(s => s, s => ((IPart2D)s).Id);
      foreach (MemberPart2D part in parts)
      {
        Int32 partId;
        bool firstGroup = true;
        foreach (var group in idxValuesByResult)
        {
          IEnumerable<ResultElement2D> elements = result.GetResultElement2Ds(group.Item1, part, increment);
          if (elements != null)
          {
            partId = idMemberPart[part];
            foreach (ResultElement2D resultElement2D in elements)
              outOfPlaneDefMemberElementMap[resultElement2D.Element.Id] = partId;
            List<ResultElement2D> collectedResultElements;
            if (!resultElements.TryGetValue(group.Item1, out collectedResultElements))
            {
              collectedResultElements = new List<ResultElement2D>();
              resultElements.Add(group.Item1, collectedResultElements);
            }
            collectedResultElements.AddRange(elements);
          }
          // Only the first result type that returns elements for this part adds them to the
          // scenes. The other types would add the same elements again. The part's elements go into
          // every scene that lists the part.
          if (firstGroup && elements != null)
          {
            IEnumerable<KeyValuePair<Scene2D, IList<MemberPart2D>>> partScenes = scenes.Where(s => s.Value.Contains(part));
            foreach (ResultElement2D resultElement2D in elements)
            {
              foreach (var partScene in partScenes)
                sceneElements[partScene.Key].Add(resultElement2D.Element);
            }
            firstGroup = false;
          }
        }
      }

      ResultElement2DNode start = new ResultElement2DNode();
      ResultElement2DNode end = new ResultElement2DNode();
      
      IEnumerable<ResultElement2D> diagramElements = null;

      // A location without a matching case leaves diagramElements null, and that null is passed on
      // to BuildResultScene.
      switch (location)
      {
        case TypeLocationResult2D.QuarterOfPart:
          diagramElements = CreateDiagramQuarter(resultElements, outOfPlaneDefMemberElementMap, value, valueName, result, result.NonLinearity, out start, out end);
          break;
        case TypeLocationResult2D.Element:
          diagramElements = CreateDiagramElement(resultElements, value, valueName, result, result.NonLinearity, out start, out end);
          break;
        case TypeLocationResult2D.Node:
          diagramElements = CreateDiagramNode(resultElements, value, valueName, result, result.NonLinearity, out start, out end);
          break;
        case TypeLocationResult2D.ElementAndNode:
          diagramElements = CreateDiagramElementAndNode(resultElements, outOfPlaneDefMemberElementMap, value, valueName, result, result.NonLinearity, out start, out end);
          break;
        case TypeLocationResult2D.MinMax:
          diagramElements = CreateDiagramMinMax(resultElements, value, valueName, result, result.NonLinearity, out start, out end);
          break;
        case TypeLocationResult2D.All:
          diagramElements = CreateDiagramAllValues(resultElements, outOfPlaneDefMemberElementMap, value, valueName, result, result.NonLinearity, out start, out end);
          break;

      }

      // The range starts inverted (min at +infinity, max at -infinity) before it goes to
      // BuildResultScene.
      double max = double.NegativeInfinity;
      double min = double.PositiveInfinity;
      // The legend caption shows the converter's output for the value 1. The final flag is true
      // only when the converter is a CheckValueConverter.
      DRResult2DPresenter.BuildResultScene(diagramElements, result, 0, sceneLabel, string.Format("Value {0}", valueConverter.Convert(1d, typeof(string), null, null)), valueConverter, sceneElements, matrix, min, max, double.NegativeInfinity, double.PositiveInfinity, false, false, valueConverter is CheckValueConverter, out sceneLegend);
    }
  }

}

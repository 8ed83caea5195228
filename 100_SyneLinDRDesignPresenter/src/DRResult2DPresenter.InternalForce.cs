/*
 * Draws membrane internal forces from a 2D finite-element result into a scene. DrawInternalForce
 * gathers the result elements of the chosen parts at one increment and records their vertices
 * against the scene. It then passes the values to BuildResultScene, which builds the colour map
 * and the legend. For the principal forces N1 and N2, it first rewrites each node's Nx, Ny and Nxy
 * in place as principal values, so the same scene builder can read them by index. When arrows are
 * requested it also adds a tensor arrow layer, sized from the scene's bounding box. Any other
 * force type ends in NotSupportedException.
 */
namespace SyneLin.DRDesignPresenter
{
  using CI.Common.UnitConverters;
  using CI.Geometry3D;
  using CI.Presentation2D;
  using GALVENO.UI.Presentation2D.Mesh.Misc;
  using GALVENO.PresentationStrategy;
  using CI.SceneDrw2D;
  using CI.SceneDrw2D.Viz;
  using SyneLin.DRDesign;
  using SyneLin.DRDesignCalculator.Result;
  using SyneLin.DRDesignPresenter._01_Model.Builders;
  using SyneLin.Presenters.Views.ObjectViz;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.Windows;
  using System.Windows.Media;

  /// <summary>
  /// Класс визуализации результата 2D-конечноэлементных моделей
  /// </summary>
  public static partial class DRResult2DPresenter
  {
    /// <summary>
    /// Returns early, leaving the legend null, when scene, model, the filtered part list or result
    /// is null; otherwise sceneLegend comes from BuildResultScene.
    /// </summary>
    public static void DrawInternalForce(Scene2D scene, TypeValueInternalForces2D valueForce, TypeLocationResult2D location,
      bool arrows, IDRModel2D model, IDRDResultNonLinear result, IList<MemberPart2D> parts, Matrix matrix, int increment,
      bool onlyCheckedParts, out Scene2D sceneLegend)
    {
      sceneLegend = null;
      if (scene == null) return;

      IList<MemberPart2D> parts2D = parts;
      // With onlyCheckedParts, only parts flagged IsPresentation are drawn, but the part-type
      // lookup below still uses the full parts list.
      if (onlyCheckedParts) parts2D = parts.Where(element => element.IsPresentation).ToList();

      if (model == null || parts2D == null) return;
      if (result == null) return;

      // Maps vertex number to point so that arrow anchors can be placed at world coordinates.
      Dictionary<int, IPoint3D> points = result.Result.Vertices.ToDictionary(vertex => vertex.Number, vertex => vertex.Point);
      List<ResultElement2D> results = new List<ResultElement2D>();
      // The entry for this scene is replaced below with the vertices gathered in this call.
      IDictionary<Scene2D, IList<AnalysisModel.IAnalysisElemBase>> dictScene = Presenters.Helpers.GetDictionaryElements2DByScene();

      if (valueForce == TypeValueInternalForces2D.Nx ||
          valueForce == TypeValueInternalForces2D.Ny ||
          valueForce == TypeValueInternalForces2D.Nxy ||
          valueForce == TypeValueInternalForces2D.N1 ||
          valueForce == TypeValueInternalForces2D.N2)
      {
        ForceConverter converter = Info.UnitConverter;

        // arrows2 selects deferred arrows: arrows on, OnElement location and a principal force. In
        // that mode arrows are added after the scene is built, one per element in results2.
        // Otherwise arrows are placed while nodes are being converted.
        bool arrows2 = arrows && location == TypeLocationResult2D.OnElement &&
           (valueForce == TypeValueInternalForces2D.N1 ||
            valueForce == TypeValueInternalForces2D.N2);
        List<ResultElement2D> results2 = arrows2 ? new List<ResultElement2D>() : null;

        dictScene[scene] = new List<AnalysisModel.IAnalysisElemBase>();

        IDictionary<int, int> indexes = new Dictionary<int, int>();
        // indexes maps each result vertex number to its part type; a vertex reached from several
        // parts keeps the type of the last part visited.
        IDictionary<MemberPart2D, int> partTypes = GetPartsTypes(parts);

        foreach (var part in parts2D)
        {
          var ress = result.GetResultElements(part, increment);
          if (ress != null)
          {
            int type = partTypes[part];
            foreach (var res in ress)
            {
              indexes[res.Vertex.Number] = type;
            }
            results.AddRange(ress);
            if (arrows2) results2.AddRange(ress.Select(item => item));

            foreach (var res in ress)
            {
              dictScene[scene].Add(res.Vertex);
            }
          }
        }

        // The switch fills the extreme nodes by the rule of the chosen location; a location that
        // isn't listed leaves both at their default.
        ResultElement2DNode minNode = default(ResultElement2DNode), maxNode = default(ResultElement2DNode);
        switch (location)
        {
          case TypeLocationResult2D.OnElement:
            Values.GetMaxMinValuesElement(results, indexes, ref minNode, ref maxNode);
            break;
          case TypeLocationResult2D.InNode:
            Values.GetMaxMinValuesVertex(results, ref minNode, ref maxNode);
            break;
          case TypeLocationResult2D.InNodeLinear:
            Values.GetMaxMinValuesVertexLinear(results, ref minNode, ref maxNode);
            break;
          case TypeLocationResult2D.OnElementNodes:
            Values.GetMaxMinValuesElementNodes(results, indexes, ref minNode, ref maxNode);
            break;
          case TypeLocationResult2D.OnElementNodesLinear:
            Values.GetMaxMinValuesElementNodesLinear(results, ref minNode, ref maxNode);
            break;
          case TypeLocationResult2D.OnElementLinear:
            Values.GetMaxMinValuesElementLinear(results, indexes, ref minNode, ref maxNode);
            break;
        }

        if (valueForce == TypeValueInternalForces2D.Nx ||
           valueForce == TypeValueInternalForces2D.Ny ||
           valueForce == TypeValueInternalForces2D.Nxy)
        {
          // Nx, Ny and Nxy are node components 0, 1 and 2; BuildResultScene reads this component
          // from each node.
          int indexValue = 0;
          switch (valueForce)
          {
            case TypeValueInternalForces2D.Nx:
              indexValue = 0;
              break;
            case TypeValueInternalForces2D.Ny:
              indexValue = 1;
              break;
            default:
              indexValue = 2;
              break;
          }

          // The infinite start values go to BuildResultScene by value, so these locals are
          // unchanged after the call.
          double max = double.NegativeInfinity;
          double min = double.PositiveInfinity;

          BuildResultScene(results, result, indexValue, "Внутреннее_усилие",
            "Внутреннее_усилие, " + converter.Convert(1d, typeof(string), "abr", null),
            converter, dictScene, matrix, min, max, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);
          return;
        }
        else if (valueForce == TypeValueInternalForces2D.N1 ||
           valueForce == TypeValueInternalForces2D.N2)
        {
          int indexValue = 0;
          switch (valueForce)
          {
            case TypeValueInternalForces2D.N1:
              indexValue = 0;
              break;
            default:
              indexValue = 1;
              break;
          }
          // toPaint collects arrow anchor points, each with one direction-and-length entry.
          IList<KeyValuePair<Point, IList<TenzorData>>> toPaint = new List<KeyValuePair<Point, IList<TenzorData>>>();
          HashSet<ResultElement2DNode> analysedVertices = new HashSet<ResultElement2DNode>();
          Dictionary<ResultElement2DNode, MainValues> mainValuesByNode = new Dictionary<ResultElement2DNode, MainValues>();
          foreach (var element in results)
          {
            bool isArrowed = true;
            foreach (var node in element.GetResults())
            {
              // A node object shared by several elements is converted only once; a second pass
              // would read already principal values as if they were Nx and Ny.
              if (analysedVertices.Contains(node)) continue;

              // Built from components 0 to 2, that is Nx, Ny and Nxy, before they are overwritten
              // below.
              MainValues valueMainForces = new MainValues(node[0], node[1], node[2]);

              // In immediate mode, only the element's first not-yet-analysed node adds an arrow,
              // so each element gets at most one. An element whose nodes were all handled by
              // earlier elements gets none.
              if (!arrows2 && arrows && isArrowed)
              {
                var arrow = indexValue == 0 ? valueMainForces.Vector1 : valueMainForces.Vector2;
                var length = indexValue == 0 ? converter.ValueToUnit(valueMainForces.Value1) : converter.ValueToUnit(valueMainForces.Value2);
                Point pointArrow = element.Vertex.GetWorldPointByDimensionXY(result.Result.Dimension, points);
                if(!matrix.IsIdentity)
                  pointArrow = matrix.Transform(pointArrow);


                toPaint.Add(new KeyValuePair<Point, IList<TenzorData>>(pointArrow, new List<TenzorData>() { new TenzorData(arrow, length) }));

                isArrowed = false;
              }

              // Components 0 and 1 now hold the principal values, so index 0 reads N1 and index 1
              // reads N2; component 2 is left as it was.
              node[0] = valueMainForces.Value1;
              node[1] = valueMainForces.Value2;

              analysedVertices.Add(node);
              mainValuesByNode[node] = valueMainForces;
            }
          }

          double max = double.NegativeInfinity;
          double min = double.PositiveInfinity;
          BuildResultScene(results, result, indexValue, "Внутреннее_усилие",
            "Внутреннее_усилие, " + converter.Convert(1d, typeof(string), "abr", null),
            converter, dictScene, matrix, min, max, double.NegativeInfinity, double.PositiveInfinity, false, false, false, out sceneLegend);

          if (arrows)
          {
            System.Windows.Rect rect;
            double coordArrow;

            // In deferred mode, each element's first node is looked up in mainValuesByNode. That
            // node was analysed in the loop above, because results2 holds the same elements as
            // results.
            if (arrows2)
            {
              Values.GetMaxMinValuesVertex(results2, ref minNode, ref maxNode);

              foreach (var element in results2)
              {
                // An element with no nodes adds no arrow.
                var node = element.GetResults().FirstOrDefault();
                if (node != null)
                {
                  MainValues valueMainForces = mainValuesByNode[node];

                  var arrow = indexValue == 0 ? valueMainForces.Vector1 : valueMainForces.Vector2;
                  var length = indexValue == 0 ? converter.ValueToUnit(valueMainForces.Value1) : converter.ValueToUnit(valueMainForces.Value2);
                  Point pointArrow = element.Vertex.GetWorldPointByDimensionXY(result.Result.Dimension, points);
                  if (!matrix.IsIdentity)
                    pointArrow = matrix.Transform(pointArrow);

                  toPaint.Add(new KeyValuePair<Point, IList<TenzorData>>(pointArrow, new List<TenzorData>() { new TenzorData(arrow, length) }));
                }
              }
            }

            rect = PresenterHelper.GetHostGeometriesBox(scene);
            // The arrow step is five percent of the larger side of the scene geometry box; for
            // example, a 200 by 100 box gives a step of 10.
            coordArrow = Math.Max(rect.Height, rect.Width) * .05;
            // min and max are still positive and negative infinity here, since BuildResultScene
            // received them by value.
            TenzorPresenter2D tensorPresenter2D = TenzorResult2DPresenter.GetTenzorPresenter2D(toPaint, step: coordArrow, minLength: 1, palette: TenzorPallete.TensionCompression, min: min, max: max, minLimitBound: -0.0003, maxLimitBound: 1);

            Presenters.Helpers.AddPresenter(scene, tensorPresenter2D);

          }
          return;
        }
      }
      // Reached for any force type other than Nx, Ny, Nxy, N1 and N2.
      throw new NotSupportedException("Result_is_not_find");
    }
  }
}

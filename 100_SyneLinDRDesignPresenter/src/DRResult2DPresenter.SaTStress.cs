/*
 * Draws the principal stresses of one nonlinear result increment onto a set of 2D scenes and
 * returns a legend scene together with the value range shown. The result elements of the selected
 * parts are gathered first, and each scene is mapped to the elements it shows. A single pass over
 * those elements picks each element's governing principal value beyond the limits and fills
 * per-scene tensor glyph lists and per-scene contour values. Depending on the SaTType, the code
 * then draws the contour fill, the tensor glyphs, or both. All drawing waits until that pass ends,
 * because the colour range depends on every element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.Math;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.Mesh.Misc;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using Point = System.Windows.Point;

namespace SyneLin.DRDesignPresenter
{
   public static partial class DRResult2DPresenter
   {
      /// <summary>
      /// The outputs are set to zero and null before any early return, so callers always receive
      /// defined values.
      /// </summary>
      [Obsolete]
      public static void DrawSaTStress(IDictionary<Scene2D,IList<MemberPart2D>> scenes, SaTType satType,
         IDRModel2D model, IDRDResultNonLinear result, Matrix matrix, int increment, double limitPressureValue, double limitTensionValue,
         double scale, bool onlyCheckedParts, out Scene2D sceneLegend, out double minValue, out double maxValue)
      {
         minValue = 0;
         maxValue = 0;
         sceneLegend = null;
         if (scenes == null) return;
         // A part can belong to several scenes, so Distinct keeps its results from being fetched
         // and added more than once.
         var parts = scenes.SelectMany(x => x.Value).Distinct();
         if (onlyCheckedParts)
            parts = parts.Where(x=>x.Checked).ToList();

         if(model == null || parts == null)
            return;

         if(result == null)
            return;

         // This is a node-number lookup that GetCoord2D uses to place each element's glyph.
         var nodes3D = result.GetNodes3D().ToDictionary(v => v.Number, v => v as IPoint3D);
         var elements = new Dictionary<Scene2D, IList<IAnalysisElemBase>>();
         foreach (var scene in scenes)
         {
            elements.Add(scene.Key, new List<IAnalysisElemBase>());
         }

         var resultElements = new List<ResultElement2D>(); //список результатов
         foreach (var part in parts)
         {
            var value = result.GetResultByCase(part, increment);
            if (value != null)
            {
               resultElements.AddRange(value);
               // This query is lazy and is re-run for each result element, so an element is added
               // to every scene that contains its part.
               var partScenes = scenes.Where(x => x.Value.Contains(part));
               foreach (var resultElement in value)
               {
                  foreach (var partScene in partScenes)
                  {
                     elements[partScene.Key].Add(resultElement.Element);
                  }
               }
            }
         }

         var presenter = new Dictionary<Scene2D, IList<KeyValuePair<Point, IList<TenzorData>>>>();
         var surfaceValues = new List<Tuple<Scene2D, Dictionary<int, CI.GraphicModel.Mesh.ElementValuesBase>>>();
         foreach (var scene2D in elements.Keys)
         {
            presenter.Add(scene2D, new List<KeyValuePair<Point, IList<TenzorData>>>());
            surfaceValues.Add(new Tuple<Scene2D, Dictionary<int, CI.GraphicModel.Mesh.ElementValuesBase>>(scene2D, new Dictionary<int, CI.GraphicModel.Mesh.ElementValuesBase>()));
         }

         var alfSigmaConverter = new StressConverter();

         // The infinite seeds let the first real value win in Math.Max and Math.Min; they are
         // turned back into 0 later if nothing qualified.
         var posMax = double.NegativeInfinity;
         var negMin = double.PositiveInfinity;
         var alfMax = double.NaN;
         var coord2D = default(Point);

         //находим максимальные и минимальные значения
         foreach ( var resultElement in resultElements )
         {
            // These hold the node with the strongest compression and the node with the strongest
            // tension that pass the limits. For example, with limitTensionValue 3, nodes with
            // AlfasigmaMax 2, 5 and 4 leave the node with 5 in maxVal.
            MainValues maxVal = null;
            MainValues minVal = null;

            foreach (var position in resultElement.Nodes)
            {
               var value = new MainValues(position[0], position[1], position[2]);
               if (value.AlfasigmaMax.IsGreater(0, 1e-10))
               {
                  if (value.AlfasigmaMax.IsGreaterOrEqual(limitTensionValue, 1e-10))
                  {
                     if (maxVal == null)
                        maxVal = value;
                     else if (value.AlfasigmaMax.IsGreater(maxVal.AlfasigmaMax, 1e-10f))
                        maxVal = value;
                  }
               }

               if (value.AlfasigmaMin.IsLess(0, 1e-10))
               {
                  if (value.AlfasigmaMin.IsLessOrEqual(-limitPressureValue, 1e-10))
                  {
                     if (minVal == null)
                        minVal = value;
                     else if (value.AlfasigmaMin.IsLess(minVal.AlfasigmaMin, 1e-10f))
                        minVal = value;
                  }
               }
            }

            // Besides the tuple, this sets coord2D through ref. Item1 of the tuple is kept as a
            // running maximum and passed to the tensor presenter.
            var elPosition = resultElement.Element.GetCoord2D(result.GetElementPositions(), nodes3D, ref coord2D);
            if (!matrix.IsIdentity)
               coord2D = matrix.Transform(coord2D);

            // The first element replaces the NaN seed, and later elements raise the value only
            // through Math.Max.
            alfMax = double.IsNaN(alfMax) ? elPosition.Item1 : Math.Max(alfMax, elPosition.Item1);

            float factor;
            // Compression takes priority: when an element has a qualifying compression node, its
            // tension value is ignored for both the glyph and the colour.
            if (minVal != null)
            {
               factor = minVal.AlfasigmaMin;
               if ((!factor.IsLess(0, 1e-10) || !factor.IsLessOrEqual(-limitPressureValue, 1e-10)) &&
                   (!factor.IsGreater(0, 1e-10) || !factor.IsGreaterOrEqual(limitTensionValue, 1e-10)))
                  continue;

               // negMin and posMax are updated here only when glyphs are drawn. In MaxStress mode
               // they are updated only in the contour loop below.
               if (satType != SaTType.MaxStress)
               {
                  negMin = Math.Min(negMin, factor);

                  var point = coord2D;
                  var tenzors = new List<TenzorData>();
                  // The glyph stores the direction angle and the absolute magnitude. The sign is
                  // implied by which branch created it.
                  tenzors.Add(new TenzorData(minVal.AlphaMin, (double) Math.Abs(factor)));
                  var tenzorItem = new KeyValuePair<Point, IList<TenzorData>>(point, tenzors);
                  foreach (var sceneElements in elements)
                  {
                     if (sceneElements.Value.Contains(resultElement.Element))
                        presenter[sceneElements.Key].Add(tenzorItem);
                  }
               }
            }
            else
            {
               if (maxVal == null)
                  continue;

               factor = maxVal.AlfasigmaMax;
               if ((!factor.IsLess(0, 1e-10) || !factor.IsLessOrEqual(-limitPressureValue, 1e-10)) &&
                   (!factor.IsGreater(0, 1e-10) || !factor.IsGreaterOrEqual(limitTensionValue, 1e-10)))
                  continue;

               if (satType != SaTType.MaxStress)
               {
                  posMax = Math.Max(posMax, factor);

                  var point = coord2D;
                  var tenzors = new List<TenzorData>();
                  tenzors.Add(new TenzorData(maxVal.AlphaMax, (double) Math.Abs(factor)));
                  var tenzorItem = new KeyValuePair<Point, IList<TenzorData>>(point, tenzors);
                  foreach (var sceneElements in elements)
                  {
                     if (sceneElements.Value.Contains(resultElement.Element))
                        presenter[sceneElements.Key].Add(tenzorItem);
                  }
               }
            }

            // Every node of an element receives the same factor, so the contour colour is uniform
            // across the element.
            if (satType != SaTType.Tenzors)
            {
               var elementValusBase = (CI.GraphicModel.Mesh.ElementValuesBase)null;
               var feElement = resultElement.Element as IFemElement2D;
               if (feElement != null)
               {
                  elementValusBase = new CI.GraphicModel.Mesh.ElementValuesBase();
                  for (var i = 0; i < resultElement.Nodes.Count; i++)
                  {
                     var nodeId = resultElement.Nodes[i].Id;
                     negMin = Math.Min(negMin, factor);
                     posMax = Math.Max(posMax, factor);

                     // The vertex slot is the position of the node among Node1 to Node4. For
                     // example, a node equal to Node3 goes to slot 2. A node that matches none of
                     // them falls back to slot 0.
                     int j = 0;
                     if (feElement.Node1 == nodeId)
                        j = 0;
                     else if (feElement.Node2 == nodeId)
                        j = 1;
                     else if (feElement.Node3 == nodeId)
                        j = 2;
                     else if (feElement.Node4 == nodeId)
                        j = 3;

                     elementValusBase.SetVertexValue(j, ReductionToCrossSection(nodeId, factor));
                  }
               }
               else if (resultElement.Element is IFemElement2DPoly)
               {
                  // Polygon results list the centre first and then the vertices. With 5 nodes,
                  // node 0 becomes the centre value and nodes 1 to 4 fill vertices 0 to 3.
                  elementValusBase = new CI.GraphicModel.Mesh.ElementPolyValues(resultElement.Nodes.Count - 1);
                  for (int i = 0; i < resultElement.Nodes.Count; i++)
                  {
                     var nodeId = resultElement.Nodes[i].Id;
                     negMin = Math.Min(negMin, factor);
                     posMax = Math.Max(posMax, factor);

                     if (i == 0)
                     {
                        ((CI.GraphicModel.Mesh.ElementPolyValues)elementValusBase).SetCenterValue(ReductionToCrossSection(nodeId, factor));
                     }
                     else
                     {
                        elementValusBase.SetVertexValue(i - 1, ReductionToCrossSectionVertex(nodeId, factor));
                     }
                  }
               }

               // The values are keyed by element number, and Dictionary.Add throws if the same
               // number is added twice to one scene.
               foreach (var surfaceValue in surfaceValues.Where(x => elements[x.Item1].Contains(resultElement.Element)))
               {
                  surfaceValue.Item2.Add(resultElement.Element.Number, elementValusBase);
               }
            }
         }

         if (satType != SaTType.Tenzors)
         {
            IDictionary<int, IPoint3D> nodes2D = null;
            IDictionary<int, IPoint3D> nodesData = null;

            // With a non-identity matrix, both node sets are transformed so that the contours line
            // up with the transformed glyph positions.
            if (matrix.IsIdentity)
            {
               nodes2D = result.GetNodes2D().ToDictionary(x => x.Number, x => (IPoint3D) x);
               nodesData = result.GetNodes3D().ToDictionary(x => x.Number, x => x as IPoint3D);
            }
            else
            {
               Func<IPoint3D, IPoint3D> transform = x => matrix.Transform(x);
               nodes2D = result.GetNodes2D().ToDictionary(x => x.Number, transform);
               nodesData = result.GetNodes3D().ToDictionary<IPoint3D, int, IPoint3D>(x => x.Number, transform);
            }

            // If no element qualified, the infinite seeds become 0, so the contour range stays
            // finite.
            if (double.IsNegativeInfinity(posMax))
               posMax = 0;
            if (double.IsPositiveInfinity(negMin))
               negMin = 0;

            foreach (var surfaceValue in surfaceValues)
            {
               // The contours are drawn with the raw range before the limit clamping below, which
               // affects only the legend and the returned values.
               DoubleGridViewDrw.DrawCircleVertexGridView(surfaceValue.Item1, nodes2D, nodesData,
                  elements[surfaceValue.Item1], surfaceValue.Item2, negMin,
                  posMax,
                  1, false, 16);
            }

            // A side that never reaches its limit is shown as 0. For example, with
            // limitTensionValue 3 and posMax 2, the legend maximum becomes 0.
            if (posMax < limitTensionValue)
               posMax = 0;

            if (negMin > -limitPressureValue)
               negMin = 0;
            minValue = negMin;
            maxValue = posMax;
            sceneLegend = LegendScene2DPresenter.CreateLegendScene2D(negMin, posMax, alfSigmaConverter,
               string.Format(PresentationResources.GetString("DRResult2DPresenterAlfaSigmaLegendScene2DTitle"),
                  alfSigmaConverter.Convert(1d, typeof(string), alfSigmaConverter.FormatString, null)), string.Empty, false, -0.005, 16, false);
         }

         // In this branch the glyphs use the lists built during the element pass, and Tenzors mode
         // switches to a separate palette and roll-up display.
         if (satType != SaTType.MaxStress)
         {
            var rect = new Rect();
            foreach (var part in parts)
            {
               if (part.GeometricalTable == null) continue;
               rect.Union(part.GeometricalTable.GetRectangle2D());
            }

            var tenzorPallete = TenzorPallete.Default;
            if (satType == SaTType.Tenzors)
               tenzorPallete = TenzorPallete.Tenzors;

            foreach (var scene2D in presenter)
            {
               // The same alfMax and scale are used for every scene, so glyph sizes are comparable
               // across scenes.
               var tenzorPresenter2D = TenzorPresenter2D.GetInstance(scene2D.Key, alfMax, scale, tenzorPallete,
                  double.PositiveInfinity, double.NegativeInfinity, -0.0003, 1);
               if (satType == SaTType.Tenzors)
                  tenzorPresenter2D.IsRollup = true;
               tenzorPresenter2D.PlotStress(scene2D.Value);
            }

            //основная легенда
            if (satType == SaTType.Tenzors)
            {
               if (posMax < limitTensionValue)
                  posMax = 0;

               if (negMin > -limitPressureValue)
                  negMin = 0;
               minValue = negMin;
               maxValue = posMax;
               var legendConverterService = new StressConverter();
               sceneLegend = LegendScene2DPresenter.CreateLegendScene2D(negMin, posMax, legendConverterService,
                  string.Format(PresentationResources.GetString("DRResult2DPresenterAlfaSigmaLegendScene2DTitle"),
                     alfSigmaConverter.Convert(1d, typeof(string), alfSigmaConverter.FormatString, null)), string.Empty, false, -0.005, 16, false);
            }
         }
      }
   }
}

/*
 * Builds one 2D scene holding the capacity check diagrams of a reinforced section for a list of
 * load combination results. The public entry point draws up to four diagram planes, or only the
 * approximate capacity plane when every diagram is shown separately, and places each with an
 * optional text header. It can also add a table of the used label values next to them. Each plane
 * goes through SortCombiResults to pick and order the combinations, then through graph settings
 * and Draw to get axes, curves and numbered markers. A ref scene and a boolean flag passed from
 * plane to plane make sure that at most one diagram builds the value table.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Media;
  using System.Windows.Media.Media3D;
  using GALVENO.Analysis;
  using CI.BasicTypes;
  using CI.BasicTypes.Results;
  using CI.Common;
  using CI.Common.UnitConverters;
  using CI.GiCL2D;
  using CI.Math;
  using GALVENO.Results.Checks;
  using CI.SceneDrw2D;
  using GALVENO.Services.Concrete.GeometryItemsPresentation;
  using GALVENO.Services.Concrete.ReinforcedSection;
  using GALVENO.Services.Concrete.SectionModel;
  using GALVENO.Services.Concrete.ServicePoint.Results;
  using GALVENO.UI.Presentation2D;
  using GALVENO.UI.Services.Concrete.ReinforcedSection;
  using GALVENO.UI.Services.ReinforcedSection;
  using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties;
  using static Extension;

  public static class CheckDiagramAllInOnePresenter
  {
    /// <summary>
    /// Returns the combined scene; when fromDoc is true and no plane produced a diagram, returns
    /// null instead. In separate mode only the approximate capacity diagram is drawn, with table
    /// creation turned off and no headers. In combined mode each plane is drawn only when its Draw
    /// flag is set, and the table flag is cleared as soon as any plane has filled secModelDiagr.
    /// Example: with labels on, the interaction plane off and the normal plane on, diagramInt is
    /// null, the flag stays true, the normal plane builds the table, and the two moment planes get
    /// false.
    /// </summary>
    public static Scene2D DrawSectionCheckDiagrams(
      IReinforcedSection reinfSection,
      IReinforcedSectModel reinfSectModel,
      IList<IResOneCombiBase> combiResults,
      SetupPresenter setupPresent,
      double lcsRotation,
      bool fromDoc = false,
      bool addHeader = true)
    {
      // Each row pairs a diagram scene in column 0 with its header in column 1; rows left null
      // stay empty in the layout.
      var scenes = new Scene2D[5, 2];
      Scene2D diagramInt = null;
      Scene2D header1 = null;
      Scene2D diagramN = null;
      Scene2D header2 = null;
      Scene2D diagramMx = null;
      Scene2D header3 = null;
      Scene2D diagramMy = null;
      Scene2D header4 = null;
      Scene2D secModel = null;

      Scene2D secModelDiagr = null;
      // Starts as the user's label option and is only ever cleared below, never set again.
      var ifAddInterLabels = setupPresent.IfAddInterDiagrLabels;
      if (setupPresent.IfEveryDiagramSeparately)
      {
        diagramInt = DrawOneSectionCheckDiagram(
          reinfSection,
          reinfSectModel,
          DiagramPlaneType.ApproxCapacity,
          combiResults,
          setupPresent,
          lcsRotation,
          false,
          ref secModelDiagr,
          fromDoc);
      }
      else
      {
        diagramInt = setupPresent.IfDrawIntDiagrams
          ? DrawOneSectionCheckDiagram(
            reinfSection,
            reinfSectModel,
            DiagramPlaneType.Interaction,
            combiResults,
            setupPresent,
            lcsRotation,
            ifAddInterLabels,
            ref secModelDiagr,
            fromDoc)
          : null;
        // Headers are added only for on-screen output with headers requested, and only above a
        // diagram that exists.
        header1 = diagramInt != null && !fromDoc && addHeader ? Create1LineHeader(Resources.strI_vs_M23) : null;
        // Once a table scene exists, later planes must not build another one, or they would
        // overwrite it through the ref argument.
        ifAddInterLabels = ifAddInterLabels && secModelDiagr == null;

        diagramN = setupPresent.IfDrawNDiagram
          ? DrawOneSectionCheckDiagram(
            reinfSection,
            reinfSectModel,
            DiagramPlaneType.Normal,
            combiResults,
            setupPresent,
            lcsRotation,
            ifAddInterLabels,
            ref secModelDiagr,
            fromDoc)
          : null;
        header2 = diagramN != null && !fromDoc && addHeader ? Create1LineHeader(Resources.strN_vs_M__ + Resources.strforMyAndMz) : null;
        ifAddInterLabels = ifAddInterLabels && secModelDiagr == null;
        diagramMx = setupPresent.IfDrawMxDiagram
          ? DrawOneSectionCheckDiagram(
            reinfSection,
            reinfSectModel,
            DiagramPlaneType.BendingMoment23,
            combiResults,
            setupPresent,
            lcsRotation,
            ifAddInterLabels,
            ref secModelDiagr,
            fromDoc)
          : null;
        header3 = diagramMx != null && !fromDoc && addHeader ? Create1LineHeader(Resources.strM23_vs_N) : null;
        ifAddInterLabels = ifAddInterLabels && secModelDiagr == null;
        diagramMy = setupPresent.IfDrawMyDiagram
          ? DrawOneSectionCheckDiagram(
            reinfSection,
            reinfSectModel,
            DiagramPlaneType.BendingMoment13,
            combiResults,
            setupPresent,
            lcsRotation,
            ifAddInterLabels,
            ref secModelDiagr,
            fromDoc)
          : null;
        header4 = diagramMy != null && !fromDoc && addHeader ? Create1LineHeader(Resources.strM13_vs_N) : null;
        ifAddInterLabels = ifAddInterLabels && secModelDiagr == null;

        // In document mode an all-empty result yields null so the caller can skip the section; the
        // same check is not done in separate mode.
        if (fromDoc && diagramInt == null && diagramN == null && diagramMx == null && diagramMy == null)
        {
          return null;
        }
      }

      scenes[0, 0] = diagramInt;
      scenes[0, 1] = header1;
      scenes[1, 0] = diagramN;
      scenes[1, 1] = header2;
      scenes[2, 0] = diagramMx;
      scenes[2, 1] = header3;
      scenes[3, 0] = diagramMy;
      scenes[3, 1] = header4;

      var diagramList = new Scene2D();
      // Lays out the diagram/header grid into one scene, using -0.005 as the gap argument.
      ConjoinDraw.AddListInto(diagramList, scenes, 0.0, default(Point), -0.005, null);

      var secModelList = new Scene2D[1, 2];
      // The table is shown only when labels are enabled, one was built, and the output is not for
      // a document.
      if (setupPresent.IfAddInterDiagrLabels && secModelDiagr != null && !fromDoc)
      {
        secModel = new Scene2D();
        // Shifts the table horizontally to the left edge of the diagram list so both start at the
        // same x.
        ShiftDraw.InsertOrShiftInto(
          secModel,
          secModelDiagr,
          1.0,
          0.0,
          new Point(diagramList.Extent.Left, 0.0),
          string.Empty,
          null,
          string.Empty);
      }

      // A null secModel leaves the first cell empty, so the output then holds only the diagram
      // list.
      secModelList[0, 0] = secModel;
      secModelList[0, 1] = diagramList;
      var outScene = new Scene2D();
      ConjoinDraw.AddListInto(outScene, secModelList, 0.0, default(Point), -0.005, null);
      return outScene;
    }

    /// <summary>
    /// Draws one plane for the filtered combinations, or returns a message scene (null for
    /// documents) when there is no data, a section failed, or no graph setting exists. The ref
    /// scene is written only when addInterLabels is true. It is built from the collected curves
    /// before drawing, so it lists the same diagrams in the same order as the numbered markers.
    /// </summary>
    private static Scene2D DrawOneSectionCheckDiagram(
      IReinforcedSection reinfSection,
      IReinforcedSectModel reinfSectModel,
      DiagramPlaneType diagramPlane,
      IList<IResOneCombiBase> combiResults,
      SetupPresenter setupPresent,
      double lcsRotation,
      bool addInterLabels,
      ref Scene2D preDrawnSecScene,
      bool fromDoc = false)
    {
      // Filtering and ordering by check value happen here, so every later index refers to the
      // sorted list, not to the caller's list.
      var combResults = SortCombiResults(combiResults, setupPresent);
      if (combResults == null || combResults.Count < 1)
      {
        return fromDoc ? null : DrawNoFilledDiagram(diagramPlane, setupPresent, false);
      }

      // Group names come from the unfiltered input, so SLS/ULS tags appear whenever the caller's
      // list mixes both types, even if the sorted subset holds only one.
      var useGroups = CombisHaveGroups(combiResults);
      var diagrams = new List<OneGraphData>();
      // Keyed by the loop counter i, which also counts combinations skipped for missing data; keys
      // can therefore have gaps, for example 0 and 2.
      var grMinMaxPoints = new Dictionary<int, IList<Line2D>>();
      int i = 0;
      var addValues = true;
      var finalPlot = false;
      foreach (var resCombi in combResults)
      {
        IList<Line2D> xyValues = null;
        IList<InterDiagramLabelPoints> interDiagramLabels = null;
        switch (diagramPlane)
        {
          case DiagramPlaneType.ApproxCapacity:
            // The as-cast yields null for other result types, so xyValues is null and the
            // combination adds no curve.
            xyValues = (resCombi as ResultDiagramCapacityOneCombi)?.ApproxCapacityInteractDiagrams2D;
            interDiagramLabels = CheckDiagramPresenter.CreateRotatedNmLabels(
              resCombi as ResultDiagramCapacityOneCombi,
              lcsRotation,
              addValues,
              finalPlot);
            break;
          case DiagramPlaneType.Interaction:
            xyValues = (resCombi as ResultDiagramCapacityOneCombi)?.InteractDiagrams2D;
            interDiagramLabels = CheckDiagramPresenter.CreateNmLabels(
              resCombi as ResultDiagramCapacityOneCombi,
              addValues,
              finalPlot);
            break;
          case DiagramPlaneType.Normal:
            xyValues = (resCombi as ResultDiagramCapacityOneCombi)?.NormalDiagrams2D;
            // Direction handed to the eccentricity labels, built from the combination's bending
            // moments.
            Vector3D normalAxes2DInt;
            if (resCombi.InternalForces == null)
            {
              normalAxes2DInt = new Vector3D(0.0, 1.0, 0.0);
            }
            else
            {
              // When both moments are within 1e-9 of zero the direction would be a zero vector, so
              // the z part is forced to 1.0; otherwise it is (0, My, -Mz). Example: My = 0, Mz = 0
              // gives (0, 0, 1), while My = 2, Mz = 3 gives (0, 2, -3).
              var momentZ = resCombi.InternalForces.Mz.IsZero(1.0E-09) && resCombi.InternalForces.My.IsZero(1.0E-09)
                ? 1.0
                : -resCombi.InternalForces.Mz;
              normalAxes2DInt = new Vector3D(0.0, resCombi.InternalForces.My, momentZ);
            }

            interDiagramLabels = CheckDiagramPresenter.CreateEccentricityLabels(
              resCombi as ResultDiagramCapacityOneCombi,
              normalAxes2DInt,
              addValues,
              finalPlot);
            break;
          case DiagramPlaneType.BendingMoment23:
            xyValues = (resCombi as ResultDiagramCapacityOneCombi)?.BendInt23Diagram2D;
            interDiagramLabels = CheckDiagramPresenter.CreateMyLabels(
              resCombi as ResultDiagramCapacityOneCombi,
              addValues,
              finalPlot);
            break;
          case DiagramPlaneType.BendingMoment13:
            xyValues = (resCombi as ResultDiagramCapacityOneCombi)?.BendInt13Diagram2D;
            interDiagramLabels = CheckDiagramPresenter.CreateMzLabels(
              resCombi as ResultDiagramCapacityOneCombi,
              addValues,
              finalPlot);
            break;
        }

        if (xyValues != null)
        {
          var labelTextResCombi = resCombi.Name != null ? resCombi.Name : string.Empty;
          var groupName1 = string.Empty;
          if (useGroups)
          {
            // Only a mixed input gets group names; otherwise the field stays empty, which later
            // hides the group column of the table.
            groupName1 = resCombi.Type == CombinationType.Serviceability ? Resources.strSLS : Resources.strULS;
          }

          diagrams.Add(
            new OneGraphData
              {
                PlotData = xyValues,
                InternalForces = resCombi.InternalForces,
                NameOrComment = labelTextResCombi,
                GroupName = groupName1,
                InterDiagramLabels = interDiagramLabels,
                NotUsed = (resCombi.CheckResult == CheckResult.Failed ||
                           resCombi.CheckResult == CheckResult.Rejected),
              });
          grMinMaxPoints.Add(i, xyValues);
        }
        else if (resCombi is ResultDiagramCapacityOneCombi res1)
        {
          // A failed section ends the whole plane at once: any curves already collected are
          // dropped and the failure message is shown instead.
          if (res1.SectionFailedDuringCalculation)
          {
            return fromDoc ? null : DrawNoFilledDiagram(diagramPlane, setupPresent, true);
          }
        }

        i++;
      }

      if (diagrams.Count < 1)
      {
        return fromDoc ? null : DrawNoFilledDiagram(diagramPlane, setupPresent, false);
      }

      // Find min and max to unify diagram
      GraphSetting graphSettings = null;
      // The approximate capacity plane uses fixed default settings; the other planes size their
      // graph from the collected curve sets.
      switch (diagramPlane)
      {
        case DiagramPlaneType.ApproxCapacity:
          graphSettings = CheckDiagramPresenter.CreateDefaultGraphSetting();
          break;
        case DiagramPlaneType.Interaction:
          graphSettings = CheckDiagramPresenter.CreateNMyMzGraphSetting(grMinMaxPoints, setupPresent, fromDoc);
          break;
        case DiagramPlaneType.Normal:
          graphSettings = CheckDiagramPresenter.CreateNMGraphSetting(grMinMaxPoints, setupPresent, fromDoc);
          break;
        case DiagramPlaneType.BendingMoment23:
          graphSettings = CheckDiagramPresenter.CreateNMyGraphSetting(grMinMaxPoints, setupPresent, fromDoc);
          break;
        case DiagramPlaneType.BendingMoment13:
          graphSettings = CheckDiagramPresenter.CreateNMzGraphSetting(grMinMaxPoints, setupPresent, fromDoc);
          break;
      }

      if (graphSettings == null)
      {
        return fromDoc ? null : DrawNoFilledDiagram(diagramPlane, setupPresent, false);
      }

      // The table is built before drawing and is independent of graphSettings, which Draw mutates.
      if (addInterLabels)
        preDrawnSecScene = DrawSectionFromDiagramCenter(diagrams);
      return Draw(
        reinfSection,
        reinfSectModel,
        diagramPlane,
        diagrams,
        setupPresent,
        graphSettings,
        lcsRotation,
        fromDoc);
    }

    /// <summary>
    /// Builds a legend of short colored line samples with combination names, or null for one-color
    /// pens, with labels off, or with no results. Colors follow the sorted index, the same rule
    /// Draw uses for multi-color curves.
    /// </summary>
    private static Scene2D DrawCombiLegend(
      IList<IResOneCombiBase> combiResults,
      SetupPresenter setupPresent)
    {
      if (setupPresent.DiagramPenType == TypeDiagramPen.OneColor || !setupPresent.IfAddInterDiagrLabels)
      {
        return null;
      }

      var combResults = SortCombiResults(combiResults, setupPresent);
      if (combResults == null || combResults.Count < 1)
      {
        return null;
      }

      var useGroups = CombisHaveGroups(combiResults);
      int index = 0;
      const double drawOrder = -0.0008;
      const double lineLength = 0.05;
      // Row 0 holds line samples and row 1 the texts; the column is reversed, so the first sorted
      // combination lands in the last column.
      var scenes = new Scene2D[2, combResults.Count];
      foreach (var resCombi in combResults)
      {
        // A null entry leaves its cells empty but still uses up one index, and so one color.
        if (resCombi != null)
        {
          var pen = new Scene2D.Pen(GetIdColor(index), drawOrder);
          var labelText = resCombi.Name != null ? resCombi.Name : string.Empty;
          if (useGroups)
          {
            // The group tag is appended only to a non-empty name, giving for example "C1, " plus
            // the ULS or SLS text.
            if (!labelText.Equals(string.Empty))
            {
              labelText = labelText + ", ";
              labelText = labelText + (resCombi.Type == CombinationType.Serviceability ? Resources.strSLS : Resources.strULS);
            }
          }

          var lineScene = new Scene2D();
          SceneExtension.AddPolyLineToPoint(lineScene, default(Point), new Point(lineLength, 0.0), pen, null);
          var textScene = new Scene2D();
          ShortTextPresenter.GetTextAsSceneItem(
            textScene,
            labelText,
            -0.003,
            default(Point),
            0.0,
            Scene2D.TextAlign.LeftCenter,
            null,
            null);
          scenes[0, combResults.Count - 1 - index] = lineScene;
          scenes[1, combResults.Count - 1 - index] = textScene;
        }

        index++;
      }

      var legendScene = new Scene2D();
      ConjoinDraw.AddListInto(legendScene, scenes, 0.0, default(Point), -0.001, null);
      return legendScene;
    }

    /// <summary>
    /// Returns a single line from (xMin, yMin) to (xMax, yMax) spanning the bounding box of all
    /// curve sets, used to draw common axes. Returns null only for an empty diagram list. Each
    /// PlotData must hold at least one line, because LINQ Min and Max throw on an empty sequence.
    /// </summary>
    private static IList<Line2D> DrawInteract(IList<OneGraphData> diagrams)
    {
      var xMin = double.NaN;
      var xMax = double.NaN;
      var yMin = double.NaN;
      var yMax = double.NaN;
      foreach (var onePlotData in diagrams)
      {
        var oneMinMax = onePlotData.PlotData;
        var xOneMinMax = oneMinMax.Min(line => System.Math.Min(line.PointA.X, line.PointB.X));
        var xOneMaxMin = oneMinMax.Max(line => System.Math.Max(line.PointA.X, line.PointB.X));
        var yOneMinMax = oneMinMax.Min(line => System.Math.Min(line.PointA.Y, line.PointB.Y));
        var yOneMaxMin = oneMinMax.Max(line => System.Math.Max(line.PointA.Y, line.PointB.Y));
        // NaN marks the first diagram; after that a bound is replaced only when it is beyond the
        // current one by the 1e-3 tolerance of LessThan/GreaterThan.
        xMin = double.IsNaN(xMin) || xOneMinMax.LessThan(xMin, 1.0E-3) ? xOneMinMax : xMin;
        xMax = double.IsNaN(xMax) || xOneMaxMin.GreaterThan(xMax, 1.0E-3) ? xOneMaxMin : xMax;
        yMin = double.IsNaN(yMin) || yOneMinMax.LessThan(yMin, 1.0E-3) ? yOneMinMax : yMin;
        yMax = double.IsNaN(yMax) || yOneMaxMin.GreaterThan(yMax, 1.0E-3) ? yOneMaxMin : yMax;
      }

      if (double.IsNaN(xMin) || double.IsNaN(xMax) || double.IsNaN(yMin) || double.IsNaN(yMax))
      {
        return null;
      }

      Line2D newLine = new Line2D(xMin, yMin, xMax, yMax);
      var grMinMaxPoints = new List<Line2D>();
      grMinMaxPoints.Add(newLine);
      return grMinMaxPoints;
    }

    /// <summary>
    /// Maps an index to one of ten fixed colors taken from the layer types; indexes of 10 or more
    /// wrap, so 12 gives the same color as 2. Negative indexes skip both the loop and the cases and
    /// return black.
    /// </summary>
    private static Color GetIdColor(int id)
    {
      while (id >= 10)
      {
        id -= 10;
      }

      switch (id)
      {
        case 0:
          return Reinforcement.GetColor();
        case 1:
          return Concrete.GetColor();
        case 2:
          return MainSoilLayer.GetColor();
        case 3:
          return IsotropicSoilLayer.GetColor();
        case 4:
          return OrthotropSoilLayer.GetColor();
        case 5:
          return FreeSurface.GetColor();
        case 6:
          return StabilizedSoilLayer.GetColor();
        case 7:
          return EmbankmentLayers.GetColor();
        case 8:
          return EmbankmentSoil.GetColor();
        case 9:
          return OtherInEmbankment.GetColor();
        default:
          return Brushes.Black.Color;
      }
    }

    /// <summary>
    /// Picks the message text for a plane; isFailed selects the failure text except for the
    /// approximate capacity plane, whose message ignores it. An unknown plane returns null.
    /// </summary>
    private static Scene2D DrawNoFilledDiagram(
      DiagramPlaneType diagramPlane,
      SetupPresenter setupPresent,
      bool isFailed)
    {
      switch (diagramPlane)
      {
        case DiagramPlaneType.ApproxCapacity:
          return CheckDiagramPresenter.CreateMessageScene(Resources.strCapSoluNotAva, setupPresent);
        case DiagramPlaneType.Interaction:
          return CheckDiagramPresenter.CreateMessageScene(isFailed ? Resources.strInteractionDiafaild : Resources.strInteractionDiaNotAva, setupPresent);
        case DiagramPlaneType.Normal:
          return CheckDiagramPresenter.CreateMessageScene(isFailed ? Resources.strIntNDiagFailed : Resources.strNIntDiagNotAva, setupPresent);
        case DiagramPlaneType.BendingMoment23:
          return CheckDiagramPresenter.CreateMessageScene(isFailed ? Resources.strIntM23DiagFailed : Resources.strIntM23DiagNotAva, setupPresent);
        case DiagramPlaneType.BendingMoment13:
          return CheckDiagramPresenter.CreateMessageScene(isFailed ? Resources.strIntM13DiagFailed : Resources.strIntM13DiagNotAva, setupPresent);
      }

      return null;
    }

    /// <summary>
    /// Creates a centered single-line text scene at the origin, used as a diagram header.
    /// </summary>
    private static Scene2D Create1LineHeader(string line1)
    {
      var scene = new Scene2D();
      ShortTextPresenter.GetTextAsSceneItem(
        scene,
        line1,
        -0.0035,
        default(Point),
        0.0,
        Scene2D.TextAlign.Center,
        null,
        null);
      return scene;
    }

    /// <summary>
    /// True only when the list holds at least one ultimate and at least one serviceability
    /// combination; null or single-type lists give false.
    /// </summary>
    private static bool CombisHaveGroups(IList<IResOneCombiBase> combiResults)
    {
      if (combiResults == null)
      {
        return false;
      }

      return combiResults.Any(ccomb => ccomb.Type == CombinationType.Ultimate) &&
             combiResults.Any(ccomb => ccomb.Type == CombinationType.Serviceability);
    }

    /// <summary>
    /// Draws in three passes into one scene: axes sized by the bounding line of all curves, then
    /// every curve, then a numbered marker at each diagram's used point. graphSetting is shared and
    /// mutated across passes and iterations, so a value set for one diagram stays in effect for the
    /// next unless it is overwritten.
    /// </summary>
    private static Scene2D Draw(
      IReinforcedSection reinfSection,
      IReinforcedSectModel reinfSectModel,
      DiagramPlaneType diagramPlane,
      IList<OneGraphData> diagrams,
      SetupPresenter setupPresent,
      GraphSetting graphSetting,
      double lcsRotation,
      bool fromDoc)
    {
      var diagramScene = new Scene2D();

      const double drawOrder = -0.0008;
      var pen = new Scene2D.Pen(Brushes.Black.Color, drawOrder);
      // The fallback to the first curve set is used only when the bounding line could not be
      // computed.
      var minMaxLine = DrawInteract(diagrams);
      if (minMaxLine == null)
      {
        minMaxLine = diagrams.FirstOrDefault()?.PlotData;
      }

      // The first call draws only the axes from the bounding line; no labels are passed for it.
      graphSetting.PresentationItems = GraphPresentationItems.Axes;
      InsertDraw.AddJoinedGraphDataSceneInto(
        graphSetting,
        setupPresent.FillingPen,
        minMaxLine,
        null,
        pen,
        Brushes.Black.Opacity,
        ref diagramScene);

      // Curve mode for the remaining calls; result-name marks are enabled only for document
      // output.
      graphSetting.AddMarkForCheckResultName = fromDoc;
      graphSetting.AddTextAsLabel = false;
      graphSetting.PresentationItems = GraphPresentationItems.Curves;

      int index = 0;
      foreach (var oneGrData in diagrams)
      {
        switch (diagramPlane)
        {
          case DiagramPlaneType.ApproxCapacity:
            // The section outline is inserted once, on the first diagram, so several capacity
            // curves share a single section drawing.
            if (index == 0)
            {
              ReinforcedSectionDraw.AddSectionInto(
                reinfSectModel,
                reinfSection,
                diagramScene,
                setupPresent,
                lcsRotation,
                false,
                false,
                true,
                false,
                null,
                null,
                null,
                null);
            }

            break;
          case DiagramPlaneType.Interaction:
            // ActualValue is the combination's axial force on the interaction plane, My on the
            // normal and 23 planes and Mz on the 13 plane; missing internal forces give 0.0.
            graphSetting.ActualValue = oneGrData.InternalForces != null ? oneGrData.InternalForces.N : 0.0;
            break;
          case DiagramPlaneType.Normal:
            graphSetting.ActualValue = oneGrData.InternalForces != null ? oneGrData.InternalForces.My : 0.0;
            // Curves are told apart only when several of them share one color.
            graphSetting.DistinguishDiagrams = diagrams.Count > 1 && setupPresent.DiagramPenType == TypeDiagramPen.OneColor;
            break;
          case DiagramPlaneType.BendingMoment23:
            graphSetting.ActualValue = oneGrData.InternalForces != null ? oneGrData.InternalForces.My : 0.0;
            break;
          case DiagramPlaneType.BendingMoment13:
            graphSetting.ActualValue = oneGrData.InternalForces != null ? oneGrData.InternalForces.Mz : 0.0;
            break;
        }

        graphSetting.CheckResult = oneGrData.NotUsed;
        var interDiagramLabels = oneGrData.InterDiagramLabels;
        if (setupPresent.DiagramPenType == TypeDiagramPen.MultiColor)
        {
          // Multi-color mode gives each curve its own color by index and keeps UsePenColor on for
          // the rest of the loop; otherwise every curve uses the black pen.
          pen = new Scene2D.Pen(GetIdColor(index), drawOrder);
          graphSetting.UsePenColor = true;
        }

        InsertDraw.AddJoinedGraphDataSceneInto(
          graphSetting,
          setupPresent.FillingPen,
          oneGrData.PlotData,
          interDiagramLabels,
          pen,
          Brushes.Black.Opacity,
          ref diagramScene);
        index++;
      }

      // Markers are numbered index + 1 over all diagrams, including those without a used point, so
      // the numbers match the table's first column.
      index = 0;
      foreach (var oneGrData in diagrams)
      {
        var label = oneGrData.InterDiagramLabels != null
          ? oneGrData.InterDiagramLabels.FirstOrDefault(line => line.LabelPointType == LabelPointType.UsedPoint)
          : null;
        if (label != null)
        {
          if (setupPresent.DiagramPenType == TypeDiagramPen.MultiColor)
          {
            // The marker pen uses draw order 0.0 instead of the curve order of -0.0008.
            pen = new Scene2D.Pen(GetIdColor(index), 0.0);
          }

          graphSetting.CheckResult = oneGrData.NotUsed;
          InsertDraw.AddInterDiagramLabelInto(
            graphSetting,
            diagramScene,
            label,
            index + 1,
            pen,
            setupPresent.IfAddInterDiagrLabels && diagramPlane != DiagramPlaneType.ApproxCapacity);
        }

        index++;
      }

      return diagramScene;
    }

    /// <summary>
    /// Creates a table with the label values of all diagrams.
    /// </summary>
    private static Scene2D DrawSectionFromDiagramCenter(IList<OneGraphData> diagrams)
    {
      // Each dictionary is one table column keyed by row: key 1 is the header row and key index +
      // 1 belongs to a diagram. Keys stay unique because index only grows.
      int index = 0;
      IDictionary<int, Scene2D> maxDescTexts = new Dictionary<int, Scene2D>();
      IDictionary<int, Scene2D> maxM2Texts = new Dictionary<int, Scene2D>();
      IDictionary<int, Scene2D> maxM3Texts = new Dictionary<int, Scene2D>();
      IDictionary<int, Scene2D> textDescrVals = new Dictionary<int, Scene2D>();
      IDictionary<int, Scene2D> diagLabelPoints = new Dictionary<int, Scene2D>();
      IDictionary<int, Scene2D> groupTexts = new Dictionary<int, Scene2D>();
      // The group column is laid out only when at least one diagram has a non-empty group name.
      var anyGroup = diagrams.Any(diagram => !diagram.GroupName.Equals(string.Empty));
      const double textRowStepY = 0.15;
      const double margin = 0.1;
      const double textSize = 0.1;
      ForceConverter forceConv = new ForceConverter();
      BendMomentConverter bMomConv = new BendMomentConverter();
      // Column headers join a caption with the converter's text for 1.0 and a closing ") ".
      string stringToShow = string.Concat(
        Messages.strApproxValue,
        (string)forceConv.Convert(1.0, typeof(string), "G8", null),
        ") ");
      maxDescTexts.Add(index + 1, GetTextAsSceneItem(stringToShow, Colors.Black, textSize, Scene2D.TextAlign.Center));
      stringToShow = string.Concat(
        Resources.strM23Max,
        (string)bMomConv.Convert(1.0, typeof(string), "G8", null),
        ") ");
      maxM2Texts.Add(index + 1, GetTextAsSceneItem(stringToShow, Colors.Black, textSize, Scene2D.TextAlign.Center));
      stringToShow = string.Concat(
        Resources.strM13Max,
        (string)bMomConv.Convert(1.0, typeof(string), "G8", null),
        ") ");
      maxM3Texts.Add(index + 1, GetTextAsSceneItem(stringToShow, Colors.Black, textSize, Scene2D.TextAlign.Center));
      // The index column has an empty header cell.
      textDescrVals.Add(index + 1, new Scene2D());
      diagLabelPoints.Add(index + 1, GetTextAsSceneItem(Resources.strName, Colors.Black, textSize, Scene2D.TextAlign.Center));
      groupTexts.Add(index + 1, GetTextAsSceneItem(Resources.strGroup, Colors.Black, textSize, Scene2D.TextAlign.Center));
      index++;

      foreach (var oneGrData in diagrams)
      {
        var appCapLabelPoints = oneGrData.InterDiagramLabels != null
          ? oneGrData.InterDiagramLabels.FirstOrDefault(line => line.LabelPointType == LabelPointType.UsedPoint)
          : null;
        // Diagrams without a used point or with an empty label name get no row; their index is
        // still consumed, so numbering keeps matching Draw's markers.
        if (appCapLabelPoints != null)
        {
          if (!appCapLabelPoints.LabelName.Equals(string.Empty))
          {
            // Failed or rejected combinations use one layer color for the whole row, all others
            // another.
            var textColorCur1 = oneGrData.NotUsed ? MainSoilLayer.GetColor() : OrthotropSoilLayer.GetColor();
            diagLabelPoints.Add(
              index + 1,
              GetTextAsSceneItem(oneGrData.NameOrComment, textColorCur1, textSize, Scene2D.TextAlign.Left));
            groupTexts.Add(
              index + 1,
              GetTextAsSceneItem(oneGrData.GroupName, textColorCur1, textSize, Scene2D.TextAlign.Left));
            maxDescTexts.Add(
              index + 1,
              GetTextAsSceneItem(
                (string)forceConv.Convert(appCapLabelPoints.InterDiagramLabelValue1, typeof(string), "G8", null),
                textColorCur1,
                textSize,
                Scene2D.TextAlign.Right));
            maxM2Texts.Add(
              index + 1,
              GetTextAsSceneItem(
                (string)bMomConv.Convert(appCapLabelPoints.InterDiagramLabelValue2, typeof(string), "G8", null),
                textColorCur1,
                textSize,
                Scene2D.TextAlign.Right));
            maxM3Texts.Add(
              index + 1,
              GetTextAsSceneItem(
                (string)bMomConv.Convert(appCapLabelPoints.InterDiagramLabelValue3, typeof(string), "G8", null),
                textColorCur1,
                textSize,
                Scene2D.TextAlign.Right));
            textDescrVals.Add(
              index + 1,
              GetTextAsSceneItem(index.ToString(), textColorCur1, textSize, Scene2D.TextAlign.Center));
          }
        }

        index++;
      }

      // Column x positions are fixed from the widest cell of each column. Text columns store their
      // left edge and numeric columns their right edge, with 2 * margin between columns. Example:
      // an index width of 0.05 puts the name column at 0.1 + 0.05 + 0.2 = 0.35.
      if (maxDescTexts.Count > 0)
      {
        var indexTextWidth = textDescrVals.Values.Max(scene1 => scene1.Extent.Width);
        var nameTextWidth = diagLabelPoints.Values.Max(scene1 => scene1.Extent.Width);
        var groupTextWidth = anyGroup ? groupTexts.Values.Max(scene1 => scene1.Extent.Width) : 0.0;
        var maxDescTextWidth = maxDescTexts.Values.Max(scene1 => scene1.Extent.Width);
        var maxM2TextWidth = maxM2Texts.Values.Max(scene1 => scene1.Extent.Width);
        var maxM3TextWidth = maxM3Texts.Values.Max(scene1 => scene1.Extent.Width);

        double namePos = margin + indexTextWidth + 2.0 * margin;
        double groupPos = namePos + nameTextWidth + 2.0 * margin;
        // Without groups the force column starts right at groupPos, so the empty group column
        // takes no width.
        double maxDescPos = anyGroup
          ? groupPos + groupTextWidth + 2.0 * margin + maxDescTextWidth
          : groupPos + maxDescTextWidth;
        double maxM2Pos = maxDescPos + maxM2TextWidth + 2.0 * margin;
        double maxM3Pos = maxM2Pos + maxM3TextWidth + 2.0 * margin;

        var tableScene = new Scene2D();
        // Rows step down by 0.15 from y = 0, and each text is placed at its row's middle: -0.075,
        // -0.225 and so on.
        var startY = -textRowStepY / 2.0;
        index = 0;
        // Rows are stacked by position in the dictionary, not by key, so skipped diagrams leave no
        // blank rows.
        foreach (var scene1 in textDescrVals)
        {
          // A row is drawn only when every column has a cell for its key.
          if (maxDescTexts.TryGetValue(scene1.Key, out var sceneMaxDescText)
              && maxM2Texts.TryGetValue(scene1.Key, out var sceneM2Text)
              && maxM3Texts.TryGetValue(scene1.Key, out var sceneM3Text)
              && diagLabelPoints.TryGetValue(scene1.Key, out var sceneDiagLabText)
              && groupTexts.TryGetValue(scene1.Key, out var sceneGroupText))
          {
            double xPosText = margin;
            ShiftDraw.InsertOrShiftInto(tableScene, scene1.Value, 1.0, 0.0, new Point(xPosText, startY), string.Empty, null, string.Empty);

            xPosText = namePos;
            // Header cells are centered text, so they move right by half the column width over
            // left-aligned name and group cells, and left by half the width over right-aligned
            // numbers.
            if (index == 0)
            {
              xPosText += nameTextWidth / 2.0;
            }

            ShiftDraw.InsertOrShiftInto(tableScene, sceneDiagLabText, 1.0, 0.0, new Point(xPosText, startY), string.Empty, null, string.Empty);

            if (anyGroup)
            {
              xPosText = groupPos;
              if (index == 0)
              {
                xPosText += groupTextWidth / 2.0;
              }

              ShiftDraw.InsertOrShiftInto(tableScene, sceneGroupText, 1.0, 0.0, new Point(xPosText, startY), string.Empty, null, string.Empty);
            }

            xPosText = maxDescPos;
            if (index == 0)
            {
              xPosText -= maxDescTextWidth / 2.0;
            }

            ShiftDraw.InsertOrShiftInto(tableScene, sceneMaxDescText, 1.0, 0.0, new Point(xPosText, startY), string.Empty, null, string.Empty);

            xPosText = maxM2Pos;
            if (index == 0)
            {
              xPosText -= maxM2TextWidth / 2.0;
            }

            ShiftDraw.InsertOrShiftInto(tableScene, sceneM2Text, 1.0, 0.0, new Point(xPosText, startY), string.Empty, null, string.Empty);

            xPosText = maxM3Pos;
            if (index == 0)
            {
              xPosText -= maxM3TextWidth / 2.0;
            }

            ShiftDraw.InsertOrShiftInto(tableScene, sceneM3Text, 1.0, 0.0, new Point(xPosText, startY), string.Empty, null, string.Empty);
          }

          startY -= textRowStepY;
          index++;
        }

        // Draws Count + 1 horizontal rules around Count rows; for a header and two rows that gives
        // four lines down to y = -0.45.
        for (int i = 0; i <= textDescrVals.Count; i++)
        {
          SceneExtension.AddPolyLineToPoint(
            tableScene,
            new Point(0, -i * textRowStepY),
            new Point(maxM3Pos + margin, -i * textRowStepY),
            null,
            null);
        }

        double tableBottom = -textDescrVals.Count * textRowStepY;
        // Vertical rules mark the left edge, the start of each column one margin before it, and
        // the right edge one margin past the last column.
        SceneExtension.AddPolyLineToPoint(tableScene, default(Point), new Point(0, tableBottom), null, null);

        double xPos = namePos - margin;
        SceneExtension.AddPolyLineToPoint(tableScene, new Point(xPos, 0), new Point(xPos, tableBottom), null, null);

        if (anyGroup)
        {
          xPos = groupPos - margin;
          SceneExtension.AddPolyLineToPoint(tableScene, new Point(xPos, 0), new Point(xPos, tableBottom), null, null);
        }

        // Numeric positions are right edges, so the column's rule sits at the right edge minus its
        // width minus one margin.
        xPos = maxDescPos - maxDescTextWidth - margin;
        SceneExtension.AddPolyLineToPoint(tableScene, new Point(xPos, 0), new Point(xPos, tableBottom), null, null);

        xPos = maxM2Pos - maxM2TextWidth - margin;
        SceneExtension.AddPolyLineToPoint(tableScene, new Point(xPos, 0), new Point(xPos, tableBottom), null, null);

        xPos = maxM3Pos - maxM3TextWidth - margin;
        SceneExtension.AddPolyLineToPoint(tableScene, new Point(xPos, 0), new Point(xPos, tableBottom), null, null);

        xPos = maxM3Pos + margin;
        SceneExtension.AddPolyLineToPoint(tableScene, new Point(xPos, 0), new Point(xPos, tableBottom), null, null);

        Scene2D labelsList = new Scene2D();
        // Wraps the table into a new scene with -0.035 as the placement argument, relative to the
        // origin.
        SceneExtension.AddSceneToTopOf(labelsList, tableScene, -0.035, 0.0, default(Point), string.Empty, null);
        return labelsList;
      }

      return null;
    }

    /// <summary>
    /// Draws text at the origin in the given size, alignment and color, with an empty font name and
    /// white as the font pattern's fourth argument.
    /// </summary>
    private static Scene2D GetTextAsSceneItem(
      string text,
      Color textColor,
      double textSize,
      Scene2D.TextAlign textAlign)
    {
      var font = new Scene2D.FontPattern(string.Empty, textColor, Scene2D.FontStyle.Normal, Colors.White);
      var scene = new Scene2D();
      ShortTextPresenter.GetTextAsSceneItem(
        scene,
        text,
        textSize,
        default(Point),
        0.0,
        textAlign,
        font,
        null);
      return scene;
    }

    /// <summary>
    /// Keeps only ResultDiagramCapacityOneCombi results; returns null for null input. Worst mode
    /// yields a list with the single highest CheckValue result, or an empty list. Otherwise results
    /// are sorted by descending CheckValue and cut to NumberOfCombisToPresent when that is at least
    /// 1 and smaller than the count; zero or negative means no limit.
    /// </summary>
    public static IList<IResOneCombiBase> SortCombiResults(
      IList<IResOneCombiBase> combiResults,
      SetupPresenter setupPresent)
    {
      if (combiResults == null)
      {
        return null;
      }

      if (setupPresent.WhichCombisPresent == TypeMoreDiagramPresent.Worst)
      {
        // In Worst mode only one combination is returned. If no result is a
        // ResultDiagramCapacityOneCombi, the returned list is empty.
        var worst =
          combiResults
            .Where(dg => dg is ResultDiagramCapacityOneCombi)
            .MaxByOrDefault(dg => dg.CheckValue);
        var ret1 = new List<IResOneCombiBase>();
        if (worst != null)
        {
          ret1.Add(worst);
        }

        return ret1;
      }

      var list = combiResults
        .Where(dg => dg is ResultDiagramCapacityOneCombi)
        .OrderByDescending(dg => dg.CheckValue)
        .ToList();
      if (setupPresent.NumberOfCombisToPresent >= 1)
      {
        if (setupPresent.NumberOfCombisToPresent < list.Count)
        {
          // Keeps the entries whose list position is below the limit; for example five results
          // with a limit of 2 leave the two highest check values.
          return list.Where(results =>
            list.IndexOf(results) < setupPresent.NumberOfCombisToPresent).ToList();
        }
      }

      return list;
    }
  }
}

/*
 * Draws the span view of the tendon designer: tendon polylines with anchor dots and stationing
 * dimension lines, grids at set vertical distances with their labels and station lines, and the
 * equivalent prestress load. Tendons whose source geometry is split into 2D spans are drawn span
 * by span from each span's plane curve. Other tendons are drawn by projecting the 3D source curve
 * into the chosen plane. Both load entry points build a prestress load case, pick the last
 * construction stage by time when the model is staged, and hand everything to a shared static
 * PresentEquivalentLoad overload. Text heights come either from the size of the scene rectangle or
 * from the presentation settings.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.GiCL2D;
using GALVENO.Prestress.CrackWidthCalculation;
using GALVENO.Prestress.CrackWidthCalculation.Expressions;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Analyses;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Objects;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.TendonGeometryOperation;
using GALVENO.UI.Common;
using GALVENO.UI.Loading;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Prestress.PrestressDiagram;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Stressing;
using GALVENO.UI.TemplateFileManagement;
using SyneLin.StructModel.Libraries.ConstructionStage;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using ConcreteCronologyItem = GALVENO.Services.Prestress.ConcreteCronologyItem;
using Rectangle = System.Windows.Shapes.Rectangle;
using Polygon = System.Windows.Shapes.Polygon;

namespace GALVENO.UI.Services.Prestress
{
  public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
  {
    /// <summary>
    /// Builds the label text for a tendon point's vertical position, measured from the
    /// cross-section's bottom or top edge at point.X, and scales that edge by localScale so it
    /// matches the already scaled point.Y. Example: bounds bottom -0.4, top 0.2, eccentricity Z 0.1
    /// gives z1 -0.3 and z2 0.3. With localScale 2 this gives minZ -0.6 and maxZ 0.6. With
    /// ElementDown and point.Y 0.2, the converted value is 0.8.
    /// </summary>
    private static string GetLabelTendonPointOnPos(CI.Common.CheckMember.IDesignMember designMember, Projection2D plane, double localScale, Point point, VerticalDistanceFrom verticalPosFrom)
    {
      // Stays 0 when the mode is NA or no cross-section is found, so the label then shows point.Y
      // unchanged.
      double axisZ = 0;
      if (verticalPosFrom != VerticalDistanceFrom.NA)
      {
        // The cross-section lookup is always made with the tendon taken as lying below the curve.
        bool isTendonBelowCurve = true;

        List<CssInfo> css = null;
        TendonGeometryOperation.GetCrossSection(point.X, isTendonBelowCurve, designMember.Members.OfType<IMember1D>().ToList(), ref css);

        // Only the first cross-section returned is used; any further ones at the same X are
        // ignored.
        if (css != null && css.Count > 0)
        {
          CssInfo cssInfo = css.First();
          if (cssInfo != null)
          {
            double z1 = 0;
            double z2 = 0;
            // With no cross-section shape, z1 and z2 stay 0, so both reference edges collapse onto
            // the axis and the label equals point.Y.
            if (cssInfo.Css != null)
            {
              z1 = Math.Min(cssInfo.Css.Bounds.Bottom + cssInfo.Ecc.DirectionZ, cssInfo.Css.Bounds.Top + cssInfo.Ecc.DirectionZ);
              z2 = Math.Max(cssInfo.Css.Bounds.Bottom + cssInfo.Ecc.DirectionZ, cssInfo.Css.Bounds.Top + cssInfo.Ecc.DirectionZ);

              // In plan view the lateral extent (left/right plus the Y eccentricity) replaces the
              // Z extent computed just above.
              if (plane == Projection2D.X_Y)
              {
                z1 = Math.Min(cssInfo.Css.Bounds.Left + cssInfo.Ecc.DirectionY, cssInfo.Css.Bounds.Right + cssInfo.Ecc.DirectionY);
                z2 = Math.Max(cssInfo.Css.Bounds.Left + cssInfo.Ecc.DirectionY, cssInfo.Css.Bounds.Right + cssInfo.Ecc.DirectionY);
              }
            }

            // A fresh identity matrix, so only the vertical scale is applied to the edge
            // positions.
            Matrix m = new Matrix();
            m.Scale(1, localScale);
            Point bottom = m.Transform(new Point(0, z1));
            Point up = m.Transform(new Point(0, z2));

            // Min and max are taken again after scaling because a negative localScale swaps which
            // edge is lower.
            double minZ = Math.Min(bottom.Y, up.Y);
            double maxZ = Math.Max(bottom.Y, up.Y);

            if (verticalPosFrom == VerticalDistanceFrom.ElementDown)
              axisZ = minZ;
            else if (verticalPosFrom == VerticalDistanceFrom.ElementUp)
              axisZ = maxZ;
          }
        }
      }

      return (new PLConverter()).Convert(point.Y - axisZ, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
    }

    #region [Vertical distances]
    /// <summary>
    /// Draws dashed grid lines at the distances set in the grid settings into sceneTendon, puts one
    /// value label per distance into labelGrid, and draws station lines from the scene top down to
    /// each tendon intersection and to the tendon's start and end. It returns a separate scene
    /// holding a stationing dimension over those X positions plus 0 and beamLength. It returns null
    /// on missing settings, pretensioned groups, no design member, no grid lines, no intersections
    /// or an empty source curve. labelGrid is created before the later null returns, so it may be
    /// filled even when the result is null.
    /// </summary>
    private static Scene2D DrawTendonPointsVerticalGrig(IEnumerable<IMember1D> members, Scene2D sceneTendon, Matrix matrix, double localScale, ITendon tendon, CI.Common.CheckMember.IDesignMember designMember, Projection2D plane, TendonPresentationSettings settings, double beamLength, double textHeight, out Scene2D labelGrid)
    {
      labelGrid = null;

      //nastavení
      TendonDimLineGridYZSetting lgs = (plane == Projection2D.X_Y) ? settings.TendonDimLineGridY : settings.TendonDimLineGridZ;
      // The Y grid settings serve the X_Y plane; every other plane uses the Z grid settings.
      if (sceneTendon == null || lgs == null)
        return null;

      //mùže být jen pro 2d tendony
      if (tendon is IPretensionedTendonGroup)
        return null;

      if (designMember == null)
        return null;

      //get tendon start position
      IMember1D firstTendonMember = (tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault();
      double tendonStartX = 0;
      if (firstTendonMember != null)
      {
        foreach (IMember1D currMember in members)
        {
          if (currMember == firstTendonMember)
            break;

          tendonStartX += currMember.Geometry.GetLength();
        }
      }

      // Shifts tendon-local X values to beam X values so they line up with the whole design
      // member.
      Vector moveVector = new Vector(tendonStartX, 0);


      // Matrix is a value type, so scaling this copy leaves the caller's matrix unchanged.
      Matrix m = matrix;
      m.Scale(1, localScale);

      IDictionary<double, IList<Line2D>> gridLines = null;
      //výpoèet prùseèíkù tendonu v definovaných vzdálenostech
      var distancePoints = TendonOperation.GetTendonIntersectionGridYZ(tendon, designMember, plane, lgs, out gridLines);
      if (gridLines == null)
        return null;

      //vykreslení grid linek
      CI.SceneDrw2D.Scene2D.Pen penDistGridLine = new CI.SceneDrw2D.Scene2D.Pen(Colors.DarkGray, 0);
      labelGrid = new Scene2D();
      penDistGridLine.Dash(-0.0015);
      Scene2D.FontPattern gridTextFont = new Scene2D.FontPattern(string.Empty, Colors.DimGray, Scene2D.FontStyle.Regular);
      var gridValueConv = new PLConverter();
      //chci pole neèíst 2x
      foreach (var lines in gridLines)
      {
        foreach (Line2D g in lines.Value)
          sceneTendon.AddLine(m.Transform(g.Begin), m.Transform(g.End), penDistGridLine);

        // The label for each distance sits at the start of the first line in its group, aligned
        // middle-left.
        Line2D lastLine = lines.Value.FirstOrDefault();
        if (lastLine != null)
        {
          string txt = gridValueConv.Convert(lines.Key, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
          labelGrid.AddText(txt, textHeight, m.Transform(lastLine.Begin), 0, Scene2D.TextAlign.MiddleLeft, gridTextFont);
        }
      }

      //vykreslení prùseèíkù
      if (distancePoints == null || distancePoints.Count < 1)
        return null;

      // Read after the grid lines are added, so station lines start at the top of everything drawn
      // so far.
      double alignTop = sceneTendon.Bounds.Top;

      // Only X of each station point matters, so Y is stored as 0. The IsEqual checks below keep
      // one station per X position.
      List<Point> stationB = new List<Point>();
      CI.SceneDrw2D.Scene2D.Pen penStation = new CI.SceneDrw2D.Scene2D.Pen();
      penStation.Dash(-0.0005);

      //body z tendonu
      foreach (Point pp in distancePoints)
      {
        // Skips an intersection whose shifted X already has a station, so shared X positions are
        // drawn only once.
        if (stationB.Any(p => GALVENO.Extension.IsEqual(p.X, pp.X + moveVector.X)))
          continue;

        stationB.Add(new Point(pp.X + moveVector.X, 0));
        // The top end uses the raw shifted X at alignTop, and the bottom end is the intersection
        // transformed by m.
        sceneTendon.AddLine(new Point(pp.X + moveVector.X, alignTop), m.Transform(pp + moveVector), penStation);
      }
      //body z prvkù
      if (stationB.Count < 1)
        return null;

      //entity points
      var entityPointsMatrix = (plane == Projection2D.X_Y) ? tendon.Geometry.SourceGeometry.CurveXY : tendon.Geometry.SourceGeometry.CurveXZ;
      if (entityPointsMatrix == null || entityPointsMatrix.Segments.Count < 1)
        return null;

      List<Point> entityPoints = new List<Point>();
      entityPoints.Add(entityPointsMatrix.StartPoint);
      entityPoints.Add(entityPointsMatrix.Segments.Last().EndPoint);

      //body z tendonu
      foreach (Point pp in entityPoints)
      {
        if (stationB.Any(p => GALVENO.Extension.IsEqual(p.X, pp.X + moveVector.X)))
          continue;

        stationB.Add(new Point(pp.X + moveVector.X, 0));
        sceneTendon.AddLine(new Point(pp.X + moveVector.X, alignTop), m.Transform(pp + moveVector), penStation);
      }

      // Adding 0 and beamLength makes the stationing always cover the full beam, even when the
      // tendon is shorter.
      if (!stationB.Any(p => GALVENO.Extension.IsEqual(p.X, 0)))
        stationB.Add(new Point());

      if (!stationB.Any(p => GALVENO.Extension.IsEqual(p.X, beamLength)))
        stationB.Add(new Point(beamLength, 0));

      Scene2D sceneStation = new Scene2D();
      GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dps = new GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup();
      dps.DistDimLines = 0.3;
      dps.DimensionTextHeight = Math.Abs(textHeight);

      // Stationing starts at the smallest X, runs over the points in ascending order, and uses an
      // offset of 0.3 * 0.75 = 0.225.
      Point minX = stationB.MinBy(p => p.X);
      double offset = 0.3;
      sceneStation.AddDimStationing(minX, 0, stationB.OrderBy(p => p.X).ToArray(), offset * 0.75, textHeight, Scene2D.DimAlign.UPPER, settings.PattDimension);

      return sceneStation;
    }
    /// <summary>
    /// Builds a black stationing pattern with flat ticks. Its digit count, unit scale (the
    /// converted value of 1 in that unit) and value converter all come from the given unit.
    /// </summary>
    private static Scene2D.DimPattern StationingPattern(UnitsEnum unit)
    {
      var c = Colors.Black;
      return new Scene2D.DimPattern(new Scene2D.Pen(c, 0), new Scene2D.FontPattern(string.Empty, c, Scene2D.FontStyle.Regular))
      {
        Symbol = Scene2D.DimLinearShape.FLAT,
        NumDigit = (short)UnitDataControler.Instance.UnitDataObject(unit).Decimals,
        UnitScale = UnitDataControler.Instance.Convert(unit, 1),
        ValueConverter = new UI.Common.CommonConverter(unit)
      };
    }
    #endregion


    /// <summary>
    /// Draws tendons per spans (only in 2D mode). Return bounding rect.
    /// </summary>
    /// <param name="scene">output 2D scene</param>
    /// <param name="matrix">transformation matrix</param>
    /// <param name="tendon">tendon</param>
    /// <param name="plane">projection plane</param>
    /// <param name="boundBox">bounding box of CrossSecions</param>
    /// <param name="activeTendon">false = non active</param>
    private Rect DrawTendonSourceGeometry2DSpans(Scene2D scene, Matrix matrix, ITendon tendon, Projection2D plane, Rect boundBox, bool activeTendon, TendonPresentationSettings settings)
    {
      // The result is the union of every span's curve box and, when drawn, the dimension boundary.
      Rect result = new Rect();
      double xPosition = settings.DimensionHorizontalPosition;

      //all two dimensional spans
      IList<ITendonSourceGeometrySpan> spans = GetTendonSpansInPlane(tendon, plane);

      // tendon source curve
      IPolyLine3D sourceCurve = tendon.Geometry.SourceGeometry.SourceCurve;

      // One dimension point per segment end across all spans. Example: spans with 3 and 2 segments
      // give 5 points. Span start points are not included; the stationing starts from the source
      // curve's first start point instead.
      int totalTendonPointCount = 0;
      foreach (ITendonSourceGeometrySpan span in spans)
        totalTendonPointCount += span.Curve.Segments.Count;

      Point[] dimensionPoints = new Point[totalTendonPointCount];
      int dimensionPointIndex = 0;

      //create main dimension line points, and add lines to tendon simulation, if specified


      Scene2D.Pen pen = activeTendon ? settings.PenTendonActive : settings.PenTendonNonActive;
      foreach (ITendonSourceGeometrySpan span in spans)
      {
        IPolyLine2D curve = span.Curve;
        Rect curveBox = DrawPolyline(scene, matrix, curve, plane, pen);
        result.Union(curveBox);

        // draw anchorpoint for general tendon
        if (activeTendon)
          scene.AddCircle(matrix.Transform(curve.StartPoint), -0.0008, settings.PenTendonPoint, settings.BrushTendonPoint);

        foreach (ISegment2D segment in curve.Segments)
        {
          Point p = matrix.Transform(segment.EndPoint);
          dimensionPoints[dimensionPointIndex].X = p.X;
          // Every dimension point sits at the same height, boundBox.Top minus 0.2, and only its X
          // comes from the curve.
          dimensionPoints[dimensionPointIndex].Y = boundBox.Top - 0.2;
          dimensionPointIndex++;

          // draw anchorpoint for general tendon
          if (activeTendon)
            scene.AddCircle(p, -0.0008, settings.PenTendonPoint, settings.BrushTendonPoint);
        }

        // draw anchorpoint as real point
        if (activeTendon)
        {
          // Real points and original points are indexed in parallel, so Points needs at least as
          // many entries as RealPoints. Each dot is given its matching original span point.
          IList<Point> realPoints = span.RealPoints;
          IList<ITendonSourceGeometrySpanPointBase> originalPoints = span.Points;
          for (int i = 0; i < realPoints.Count; i++)
          {
            Point point = realPoints[i];
            scene.AddDot(matrix.Transform(point), -0.004, settings.PenTendonPoint.Color, originalPoints[i]);
          }
        }
      }

      // The sourceCurve.Count check keeps sourceCurve[0] from being read on an empty curve.
      if (activeTendon && settings.DrawDimensions && sourceCurve.Count > 0)
      {
        Point entityPoint = matrix.Transform(GetPointInPlane(sourceCurve[0].StartPoint, plane));
        // The dimension offset follows the uncoiled view scale for the plane. Example: xPosition 2
        // and factor 1.5 give 2 * 1.5 * 0.5 = 1.5.
        double factor = this.PresentationSettings.UncoiledView.ScaleFactorXZ;
        if (plane == Projection2D.X_Y)
          factor = this.PresentationSettings.UncoiledView.ScaleFactorXY;
        // draw dimension line
        var di = scene.AddDimStationing(new Point(entityPoint.X, boundBox.Top - 0.2), 0.0, dimensionPoints, xPosition * factor * 0.5, -0.003, Scene2D.DimAlign.UPPER, settings.PattDimension);
        result.Union(di.Boundary);
      }
      return result;
    }


    /// <summary>
    /// Returns tendon geometry 2D spans in defined plane
    /// </summary>
    /// <param name="tendon"></param>
    /// <param name="plane"></param>
    /// <returns></returns>
    static IList<ITendonSourceGeometrySpan> GetTendonSpansInPlane(ITendon tendon, Projection2D plane)
    {
      // Only X_Y and X_Z are supported; any other plane throws. The source geometry must be
      // ITendonSourceGeometry2DSpans, otherwise the as-cast yields null and reading the spans
      // throws NullReferenceException.
      switch (plane)
      {
        case Projection2D.X_Y: return (tendon.Geometry.SourceGeometry as ITendonSourceGeometry2DSpans).SpansXY;
        case Projection2D.X_Z: return (tendon.Geometry.SourceGeometry as ITendonSourceGeometry2DSpans).SpansXZ;
        default: throw new NotImplementedException();
      }
    }


    /// <summary>
    /// Draws tendon to output scene. Return bounding box of tendon.
    /// </summary>
    /// <param name="scene">output scene</param>
    /// <param name="matrix">transformation matrix</param>
    /// <param name="tendon">tendon to output to scene</param>
    /// <param name="plane">projection plane</param>
    /// <param name="boundBox">bounding box of CrossSecions</param>
    /// <param name="activeTendon">false = non active</param>
    private Rect DrawTendonNonSourceGeometry2DSpans(Scene2D scene, Matrix matrix, ITendon tendon, Projection2D plane, Rect boundBox, bool activeTendon, TendonPresentationSettings settings)
    {
      // Projects the tendon's 3D source curve into the plane through GetPointInPlane and draws it
      // with the active or non-active pen. When active, it adds dots at each segment's start and
      // end and a stationing line from the first start point.
      Rect result = new Rect();

      double xPosition = settings.DimensionHorizontalPosition;
      // tendon geometry
      IPolyLine3D geometry = tendon.Geometry.SourceGeometry.SourceCurve;

      Scene2D.Pen pen = activeTendon ? settings.PenTendonActive : settings.PenTendonNonActive;
      if (geometry != null)
      {
        Rect curveBox = DrawPolyline(scene, matrix, geometry, plane, pen);
        result.Union(curveBox);
        // The array is sized by geometry.Count, and one entry is filled per segment, so the count
        // must match the number of segments.
        Point[] dimensionPoints = new Point[geometry.Count];

        int i = 0;
        foreach (ISegment3D segment in geometry.Segments)
        {
          Point p = matrix.Transform(GetPointInPlane(segment.EndPoint, plane));
          dimensionPoints[i].X = p.X;
          // Here dimension points sit at the fixed settings height xPosition, not relative to
          // boundBox as in the spans variant.
          dimensionPoints[i].Y = xPosition;
          i++;

          // singlepoint tendon anchor point, start and end point of tendon geometry
          if (activeTendon)
          {
            double radius = 0.01;
            scene.AddDot(matrix.Transform(GetPointInPlane(segment.StartPoint, plane)), radius, Colors.Black);
            scene.AddDot(p, radius, Colors.Black);
          }
        }

        // draw dimension line
        if (activeTendon && settings.DrawDimensions && geometry.Count > 0)
        {
          Point p0 = matrix.Transform(GetPointInPlane(geometry[0].StartPoint, plane));
          var di = scene.AddDimStationing(new Point(p0.X, xPosition), 0.0, dimensionPoints, 1.0, -0.003, Scene2D.DimAlign.UPPER, settings.PattDimension);
          result.Union(di.Boundary);
        }
      }

      return result;
    }


    /// <summary>
    /// In auto mode the height grows with the larger side of the rectangle. Example: a 10 x 4
    /// rectangle gives (0.05 * 10 + 0.005) / 2 = 0.2525. Otherwise the height comes from the
    /// settings through GetTextHeight.
    /// </summary>
    private static double GetAutoTextHeight(Rect r, LoadPresentationSettings settings)
    {
      if (settings.AutoTxt)
      {
        double c = Math.Max(r.Width, r.Height);
        return (0.05 * c + 0.005) / 2;
      }
      else
        return TendonDesignerPresentationSettings.GetTextHeight(settings.TxtHeight, settings.TxtSizeByDevice);
    }


    /// <summary>
    /// Same formula as the load-settings overload, applied to stress presentation settings.
    /// </summary>
    private static double GetAutoTextHeight(Rect r, StressPresentationSettings settings)
    {
      if (settings.AutoTxt)
      {
        double c = Math.Max(r.Width, r.Height);
        return (0.05 * c + 0.005) / 2;
      }
      else
        return TendonDesignerPresentationSettings.GetTextHeight(settings.TxtHeight, settings.TxtSizeByDevice);
    }


    /// <summary>
    /// Positive heights are returned as they are; a negative height h gives -h * 50. Example:
    /// -0.003 gives 0.15.
    /// </summary>
    private static double GetTextSpace(double txtHeight)
    {
      return txtHeight > 0 ? txtHeight : -txtHeight * 50;
    }

    /// <summary>
    /// Present loads
    /// </summary>
    /// <param name="scene"></param>
    private void PresentEquivalentLoad(Scene2D scene, IEnumerable<ITendonResult> tendonResults, double actualSceneHeight)
    {
      // check design member
      if (ActualDesignMember == null)
      {
        // The checks run in order and only the first failing one adds its message. Drawing happens
        // only for an existing, non-empty design member that the structural model accepts.
        AddNoBeamMessage(scene);
      }
      else if (ActualDesignMember.Members == null || !ActualDesignMember.Members.Any())
      {
        AddNoMemberMessage(scene);
      }
      else if (!project.StructuralModel.IsValidDesignMember(ActualDesignMember))
      {
        AddNoValidDesignMemberMessage(scene);
      }
      else
      {
        // The load case is built from the given tendon results; the bool says whether the
        // equivalent load type is Line.
        ILoadCase loadCase =TendonDesignerViewModel.PreparePrestressLoadCase(tendonResults, ActualDesignMember, LoadBalancingSett, this.TendonResults.EqLoadType == EquivalentLoadType.Line, this.Project.StructuralModel);

        // get active construction stage
        IConstructionStage activeConStage = null;
        // Only the last stage in time order is used. It stays null when the model is not staged or
        // has no stages.
        if (project.IsStructuralModelStaged)
        {
          IEnumerable<IConstructionStage> conStages = ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
          if (conStages != null)
          {
            activeConStage = conStages.LastOrDefault();
          }
        }
        
        // Passes the current cross-section, active tendon and full tendon list to the shared
        // static drawing overload.
        PresentEquivalentLoad(scene, this.Project, ActualDesignMember, DesignMembers.ActualDesignMember.ActualCss, ActualTendon, Tendons, loadCase, LoadBalancingSett, PresentationSettings, activeConStage, actualSceneHeight);
      }
    }

    internal static void PresentEquivalentLoadInReport(Scene2D scene, TendonDesignerProject project, CI.Common.CheckMember.IDesignMember actualDesignMember, ITendon tendon, TendonResults tendonResult, LoadBalancingSettings loadBalancingSett, TendonDesignerPresentationSettings presentationSettings, double actualSceneHeight)
    {
      // Pretensioned calculation data is passed only when the design member carries a prestressed
      // attribute; otherwise null is passed.
      IPrestressedAttribute tendonAttr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, actualDesignMember, false);
      ITendonResult result = tendonResult.GetResult(tendon, tendonAttr != null ? tendonAttr.GetPretensionedCalculationData(tendon, project.ConcreteSetup, project.ProjectConcreteCalcData) : null, null, false, tendonResult.EqLoadType == EquivalentLoadType.Line);


      // to display the values in graph at correct scale, take the current tendon's equivalent load in for normalization
      List<ITendonResult> tendonResultsForNormalization = new List<ITendonResult>() { result };

      ILoadCase loadCase = TendonDesignerViewModel.PreparePrestressLoadCase(tendonResultsForNormalization, actualDesignMember, loadBalancingSett, tendonResult.EqLoadType == EquivalentLoadType.Line, project.StructuralModel);

      // get active construction stage
      IConstructionStage activeConStage = null;
      if (project.IsStructuralModelStaged)
      {
        IEnumerable<IConstructionStage> conStages = ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
        if (conStages != null)
        {
          activeConStage = conStages.LastOrDefault();
        }
      }
        
      // The report passes no cross-section and no tendon list, so only the given tendon and its
      // load case reach the drawing.
      PresentEquivalentLoad(scene, project, actualDesignMember, null, tendon, null, loadCase, loadBalancingSett, presentationSettings, activeConStage, actualSceneHeight);
    }
  }
}

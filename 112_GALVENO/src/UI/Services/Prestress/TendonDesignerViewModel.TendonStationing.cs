/*
 * Builds the 2D annotation scenes for a tendon drawing. These are stationing dimensions along the
 * top of the view, leader labels that list segment lengths, radii and angles and the angles at
 * kink points, a dimension chain of equal steps along the beam, and rotated position texts with
 * dashed grid lines. Each method is static and returns a new Scene2D, or null when there is
 * nothing to draw. LabelTendonCurve and DrawTendonPointsYPosition also add elements straight into
 * the passed sceneTendon and read its bounds, so that scene has to be drawn before them.
 * LabelTendonCurve and DrawTendonPointsDimLine shift the curve along X in the same way, by the
 * summed lengths of the members that come before the tendon's first member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using Matrix = System.Windows.Media.Matrix;
using Point = System.Windows.Point;
using Res = GALVENO.UI.Services.Prestress.Properties.Resources;

namespace GALVENO.UI.Services.Prestress
{
  public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
  {
    /// <summary>
    /// Takes the real points of the source polygon for the XY or XZ projection and keeps only each
    /// point's transformed X. All stations are placed in one row at boundBox.Top - 0.2. A
    /// stationing dimension is built from that row, and null is returned when dimensions are
    /// switched off or the polygon has no points.
    /// </summary>
    private static Scene2D DrawStationingOfTendonPolygonGeometry(Matrix matrix, ITendon tendon, Projection2D plane, Rect boundBox, TendonPresentationSettings settings, double txtHeightDim)
    {
      var dimHPos = settings.DimensionHorizontalPosition;

      GALVENO.StructModel.Structure.ITendonSourceGeometry2DPolygons geom = tendon.Geometry.SourceGeometry as GALVENO.StructModel.Structure.ITendonSourceGeometry2DPolygons;
      GALVENO.StructModel.Structure.ITendonSourceGeometryPolygon polygon = null;
      switch (plane)
      {
        case Projection2D.XY:
          polygon = geom.PolygonXY;
          break;
        case Projection2D.XZ:
          polygon = geom.PolygonXZ;
          break;
      }

      // The points are counted first so the array can be sized before it is filled.
      int ptCount = polygon.RealPoints.Count();
      Point[] pts = new Point[ptCount];
      int i = 0;
      foreach (var pt in polygon.RealPoints)
      {
        // Only the X coordinate comes from the transform, and Y is replaced by a fixed row height,
        // so the stations line up regardless of the tendon's height.
        var p = matrix.Transform(pt);
        pts[i].X = p.X;
        pts[i].Y = boundBox.Top -0.2;
        ++i;
      }

      if (settings.DrawDimensions && ptCount > 0)
      {
        Scene2D scn = new Scene2D();

        var startDimPt = matrix.Transform(polygon.RealPoints.FirstOrDefault());
        var dist = 0.3;
        // The stationing origin is the transformed image of the point at x = 0 and boundBox.Top -
        // 0.3. The 0.3 distance scaled by 0.75, that is 0.225, is passed as the following
        // argument.
        scn.AddDimStationing(matrix.Transform(new Point(0,boundBox.Top-dist)), 0, pts, dist*0.75, txtHeightDim, Scene2D.DimAlign.Horizontal, settings.PattDimension, null);
        return scn;
      }
      return null;
    }

    /// <summary>
    /// Builds one stationing row for a pretensioned group from the start point and every segment
    /// end point of each member tendon's curve, in the chosen projection. Returns null when the
    /// tendon is not a group, and skips members whose source geometry is not a 2D projection.
    /// </summary>
    private static Scene2D DrawStationingOfTendonPretensionedGroupDrapedGeometry(Matrix matrix, ITendon tendon, Projection2D plane, Rect boundBox, TendonPresentationSettings settings, double txtHeightDim)
    {
      var dimHPos = settings.DimensionHorizontalPosition;

      IPretensionedTendonGroup ptg = tendon as IPretensionedTendonGroup;
      if (ptg == null)
        return null;
      // The set uses a PointComparer with tolerance 0.0001, so a station shared by several tendons
      // of the group is added only once.
      HashSet<Point> ptsHash = new HashSet<Point>(new PointComparer(0.0001));
      foreach (var item in ptg.Tendons)
      {
        GALVENO.StructModel.Structure.ITendonSourceGeometry2DProjection geom = item.Geometry.SourceGeometry as GALVENO.StructModel.Structure.ITendonSourceGeometry2DProjection;
        if (geom != null)
        {
          IPolyLine2D curve = null;
          switch (plane)
          {
            case Projection2D.XY:
              curve = geom.CurveXY;
              break;
            case Projection2D.XZ:
              curve = geom.CurveXZ;
              break;
          }

          int sCount = curve.Segments.Count();
          var pt = matrix.Transform((Point)curve.StartPoint);
          // As in the polygon version, the transformed X is kept and Y is pinned to boundBox.Top -
          // 0.2.
          ptsHash.Add(new Point(pt.X, boundBox.Top - 0.2));
          foreach (ISegment2D seg in curve.Segments)
          {
            pt = matrix.Transform((Point)seg.EndPoint);
            ptsHash.Add(new Point(pt.X, boundBox.Top - 0.2));
          }
        }
      }

      // The dimension is only drawn when at least one station was collected from the member
      // tendons.
      if (settings.DrawDimensions && ptsHash.Any())
      {
        Scene2D scn = new Scene2D();

        var startDimPt = matrix.Transform(ptsHash.FirstOrDefault());
        var dist = 0.3;
        scn.AddDimStationing(matrix.Transform(new Point(0,boundBox.Top-dist)), 0, ptsHash.ToArray(), dist*0.75, txtHeightDim, Scene2D.DimAlign.Horizontal, settings.PattDimension, null);
        return scn;
      }
      return null;
    }

    /// <summary>
    /// Either adds a single length text (one straight segment), or adds a leader into sceneTendon
    /// for every segment and kink point and returns their label blocks. The blocks come back as one
    /// horizontal row, or as a grid when there are more than ten. In the single-segment case the
    /// text goes only into sceneTendon and the method returns null.
    /// </summary>
    private static Scene2D LabelTendonCurve(IEnumerable<IMember1D> members, ITendon tendon, Projection2D plane, Scene2D sceneTendon, System.Windows.Media.Matrix matrix,double localScale,double textHeight)
      {
        // Get geometry
        CI.Geometry2D.IPolyLine2D crv = plane == Projection2D.XY ?
          tendon.Geometry.SourceGeometry.CurveXY : tendon.Geometry.SourceGeometry.CurveXZ;
        // A missing curve or a curve without segments yields no labels.
        if (crv == null || crv.Segments.Count < 1)
        {
          return null;
        }

        // Move to absolute position
        IMember1D m0 = (tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault();
        // distP is the total length of the members listed before the tendon's first sorted member.
        // For example, members of length 5 and 7 with the tendon starting on the second give distP
        // = 5. If that member is not in the list, all lengths are summed.
        Double distP = 0.0;
        if (m0 != null)
        {
          foreach (var m in members)
          {
            if (m == m0)
            {
              break;
            }
            else
            {
              distP += GeomOperation.GetLength(m.Geometry);
            }
          }
        }
        // The offset moves positions along X only; Y values are left as they are.
        Vector mv = new System.Windows.Vector(distP, 0.0);

        // Leader for reference point
        if (crv.Segments.Count == 1)
        {
          CI.Geometry2D.ISegment2D segment = crv.Segments.FirstOrDefault();
          if (segment != null)
          {
            // There is only one segment in tendon - straight
            if (segment is LineSegment2D)
            {
              // Distance from start of beam
              Point fromPt = (Point)crv.StartPoint;
              // The length is measured from the curve start, which is passed by reference as the
              // segment's start point.
              double distSp = segment.GetLength(ref fromPt);

              // Label: "L" - distSp
              string szLabel = "L" + " [" + (string)GLConverter.Instance.Convert(1.0, typeof(string), @"signOnly", null) + "]";
              szLabel += "\t" + GLConverter.Instance.Convert(distSp, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture);

              // Add text
              var pos = new Point((fromPt.X + segment.EndPoint.X) / 2 + mv.X, (fromPt.Y + segment.EndPoint.Y) / 2);
              sceneTendon.AddText(szLabel, textHeight, pos, 0, Scene2D.TextAlign.Center, null, null);

              return null;
            }
          }
        }

        Rect boundBox = sceneTendon.Bounds;
        System.Windows.Media.Matrix localMatrix = matrix;
        // Matrix is a value type, so this scales a copy vertically by localScale, and the caller's
        // matrix is left unchanged.
        localMatrix.Scale(1.0, localScale);

        //  Dim pattern
        Color clr = Colors.DimGray;
        Scene2D.Pen pen = new Scene2D.Pen(clr);
        Scene2D.FontPattern fp = new Scene2D.FontPattern(string.Empty, clr, Scene2D.FontStyle.Italic, null);
        // This pattern is shared by every leader drawn below: a dim-gray pen, italic text, a point
        // end symbol and GLConverter formatting.
        Scene2D.DimPattern dp = new Scene2D.DimPattern(pen, fp)
        {
          Symbol = Scene2D.DimLinearShape.Point,
          ValueConverter = new GLConverter(),
        };

        //  Header pattern 
        Scene2D.FontPattern fpHeader = new Scene2D.FontPattern(string.Empty, Colors.Black, Scene2D.FontStyle.Bold, null);
        double coeffHeightHeader = HeaderSizeRatio;

        List<Scene2D> sceneSegments = new List<Scene2D>();
        // There are separate running numbers for curved parts, straight parts and kink points,
        // each starting at 1. For example, straight, parabola, straight gives SP1, CP1, SP2.
        int cpSeg = 1;
        int spSeg = 1;
        int pointSeg = 1;
        // Create text labels
        string extHd;
        Point startPt = (Point)crv.StartPoint;
        for (int i = 0; i < crv.Segments.Count; ++i)
        {
          var segment = crv.Segments[i];
          // startPt holds the previous segment's end point, so each segment's length and geometry
          // are evaluated from its real start.
          var length = segment.GetLength(ref startPt);

          double? radius = null;
          double? angle = null;
          double? curvature = null;
          string leaderTag = string.Empty;

          string labelHeader;
          if (segment is ParabolicArcSegment2D)
          {
            var parabolicSegment = segment as ParabolicArcSegment2D;
            // The absolute minimal curvature gives the radius as its reciprocal; for example, 0.05
            // gives R = 20. A zero curvature leaves the radius null, so that label has no R line.
            curvature = Math.Abs(parabolicSegment.GetMinimalCurvature(ref startPt));
            if (!Extension.IsZero(curvature.Value))
            {
              radius = 1 / curvature;
            }
            // The angle is treated as degrees here, because it is converted with angle / 180 * PI
            // before it is formatted.
            angle = Math.Abs(parabolicSegment.GetAngle(ref startPt));

            leaderTag = "CP" + cpSeg;
            labelHeader = Res.CurvedPart;
            cpSeg++;
          }
          else if (segment is CircularArcSegment2D)
          {
            var circularSegment = segment as CircularArcSegment2D;
            radius = circularSegment.GetRadius(ref startPt);
            angle = Math.Abs(circularSegment.GetAngle(ref startPt));

            leaderTag = "CP" + cpSeg;
            labelHeader = Res.CurvedPart;
            cpSeg++;
          }
          else
          {
            leaderTag = "SP" + spSeg;
            labelHeader = Res.StraightPart;
            spSeg++;
          }

          // Find reference point on segment
          IdaComPoint2D endPt = segment.EndPoint;
          // The reference X is the middle of the segment's X extent. For example, start X 2 and
          // end X 6 give 4, and the first Y that GetValueByX finds there becomes the leader's
          // target.
          double refCoord = startPt.X + (endPt.X - startPt.X) * 0.5;
          double[] coords = segment.GetValueByX(ref startPt, refCoord, true);
          // A label is only created for a segment of positive length that has a Y value at the
          // reference X; otherwise no label block is added for it.
          if (Extension.IsGreater(length, 0) && coords != null && coords.Count() > 0)
          {
            extHd = labelHeader + "\n";
            if (radius.HasValue)
            {
              extHd += "R" + " [" + (string)GLConverter.Instance.Convert(1.0, typeof(string), @"signOnly", null) + "]";
              extHd += "\t" + GLConverter.Instance.Convert(radius, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture);
              extHd += "\n";
            }
            extHd += "L" + " [" + (string)GLConverter.Instance.Convert(1.0, typeof(string), @"signOnly", null) + "]";
            extHd += "\t" + GLConverter.Instance.Convert(length, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture);
            if (angle.HasValue)
            {
              extHd += "\n";
              extHd += "α" + " [" + (string)AngleConverter.Instance.Convert(1.0, typeof(string), @"signOnly", null) + "]";
              extHd += "\t" + AngleConverter.Instance.Convert(angle / 180 * Math.PI, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture);
            }

            // Add leader
            Point[] pts = new Point[1];
            // The target is offset by the member shift and then mapped with the vertically scaled
            // matrix. The text anchor stays in scene units, 0.2 left of the target X and at
            // boundBox.Top - 0.5.
            pts[0] = (localMatrix).Transform((new Point(refCoord + mv.X, coords[0])));
            Point ptText = new Point(refCoord + mv.X - 0.2, boundBox.Top - 0.5);
            sceneTendon.AddLeader(pts, leaderTag, null, ptText, textHeight * coeffHeightHeader, Scene2D.DimAlign.Horizontal,
                dp, null, false, false, false);

            // The tag given to the leader is also the header of the label block, so each leader
            // can be matched to its block.
            Scene2D newScene = GetSceneLabelSegment(extHd, leaderTag, textHeight, coeffHeightHeader, fpHeader);
            sceneSegments.Add(newScene);
          }

          // Add leader to point if there is point
          if (i + 1 < crv.Segments.Count)
          {
            var nextSegment = crv.Segments[i + 1];

            // The tangent at the end of this segment (parameter 1.0) is compared with the tangent
            // at the start of the next (0.0). Vector.AngleBetween returns degrees, and only a
            // non-zero angle marks a kink point that gets a "P" leader.
            var tg = segment.GetTangentOnSegment(ref startPt, 1.0);
            endPt = segment.EndPoint;
            Point pt = (Point)segment.EndPoint;
            var tg2 = nextSegment.GetTangentOnSegment(ref pt, 0.0);
            angle = Math.Abs(Vector.AngleBetween(tg, tg2));

            if (angle.HasValue && !Extension.IsZero(angle.Value))
            {
              // Add leader
              Point[] pts = new Point[1];
              // A kink leader points at the shared end point, shifted by the member offset and
              // then transformed like the segment leaders.
              pts[0] = (localMatrix).Transform((Point)endPt + mv);
              Point ptText = new Point(endPt.X + mv.X - 0.2, boundBox.Top - 0.5);
              sceneTendon.AddLeader(pts, "P" + pointSeg, null, ptText, textHeight * coeffHeightHeader, Scene2D.DimAlign.Horizontal,
                  dp, null, false, false, false);

              // The kink angle uses the same degree-to-radian conversion as the segment angles
              // above.
              extHd = Res.Point + "\n";
              extHd += "α" + " [" + (string)AngleConverter.Instance.Convert(1.0, typeof(string), @"signOnly", null) + "]";
              extHd += "\t" + AngleConverter.Instance.Convert(angle / 180 * Math.PI, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture);

              Scene2D newScene = GetSceneLabelSegment(extHd, "P" + pointSeg, textHeight, coeffHeightHeader, fpHeader);
              sceneSegments.Add(newScene);
              pointSeg++;
            }
          }

          // The end point, in the curve's local frame, becomes the start of the next segment, which
          // keeps every segment in the same frame.
          startPt = (Point)(endPt);
        }

        // Up to ten label blocks are stacked in one horizontal row; more than ten are placed in a
        // grid of ten columns.
        if (sceneSegments.Count > 0)
        {
          int maxColCount = 10;
          if (sceneSegments.Count > maxColCount)
          {
            // Rounding the division up gives just enough rows: 25 labels give 3 rows, and exactly
            // 20 labels give 2 rows.
            int rowCount = (sceneSegments.Count + maxColCount - 1) / maxColCount;
            // The grid is indexed [column, row] and is filled from the last row downward, ten per
            // row. For example, 25 labels go to row 2 (labels 0–9), row 1 (labels 10–19) and
            // columns 0–4 of row 0.
            Scene2D[,] sceneGrd = new Scene2D[maxColCount, rowCount];
            int iRow = rowCount - 1;
            int iColumn = 0;
            foreach (var scn in sceneSegments)
            {
              if (iRow >= 0)
              {
                sceneGrd[iColumn, iRow] = scn;
                iRow = iColumn + 1 == maxColCount ? iRow - 1 : iRow;
                iColumn = iColumn + 1 == maxColCount ? 0 : iColumn + 1;
              }
            }

            Point insertPt = new Point();

            Scene2D scene = new Scene2D();
            // The small negative gap value is passed in the same way for the grid as for the row
            // layout below.
            scene.AddBlockInsertGrid(sceneGrd, 0.0, insertPt, -0.003, null);
            return scene;
          }
          else
          {
            Point insertPt = new Point();

            Scene2D scene = new Scene2D();
            scene.AddBlockInsertStack(sceneSegments, 0.0, insertPt, -0.003, Scene2D.BlockInsertStack.Orientation.Horizontal);
            return scene;
          }
        }
      return null;
    }

    /// <summary>
    /// Stacks a header text, drawn with the header font and scaled by coeffHeightHeader, together
    /// with the body text into one block. The list order puts the body first and the header second
    /// for the VerticalLeft stack.
    /// </summary>
    private static Scene2D GetSceneLabelSegment(string label, string header, double textHeight, double coeffHeightHeader, Scene2D.FontPattern fontHeader)
    {
      Scene2D sceneHeaderLabel = new Scene2D();
      sceneHeaderLabel.AddText(header + "\t", textHeight * coeffHeightHeader, default(Point), 0, Scene2D.TextAlign.LeftTop, fontHeader, null);
      Scene2D sceneLabel = new Scene2D();
      sceneLabel.AddText(label, textHeight, default(Point), 0, Scene2D.TextAlign.LeftTop, null, null);
      List<Scene2D> seg = new List<Scene2D> { sceneLabel, sceneHeaderLabel };
      Scene2D newScene = new Scene2D();
      newScene.AddBlockInsertStack(seg, 0.0, default(Point), -0.001, Scene2D.BlockInsertStack.Orientation.VerticalLeft);
      return newScene;
    }

    /// <summary>
    /// Draws a horizontal dimension chain at y = -0.3. It has a lead-in from 0 to the tendon start,
    /// the tendon span labelled with the step count, step and remainder, and a tail to beamLength.
    /// Returns null for a missing curve or a step that is not positive.
    /// </summary>
    private static Scene2D DrawTendonPointsDimLine(IEnumerable<IMember1D> members, ITendon tendon, Projection2D plane, double beamLength, double stepX, PositionXFrom postionFrom, double textHeight)
    {
      // Get geometry
      IPolyLine2D crv = plane == Projection2D.XY ?
        tendon.Geometry.SourceGeometry.CurveXY : tendon.Geometry.SourceGeometry.CurveXZ;
      if (crv == null || crv.Segments.Count < 1 || Extension.IsLesserOrEqual(stepX, 0))
      {
        return null;
      }

      // Move to absolute position
      IMember1D m0 = (tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault();
      Double distP = 0.0;
      if (m0 != null)
      {
        foreach (var m in members)
        {
          if (m == m0)
          {
            break;
          }
          else
          {
            distP += GeomOperation.GetLength(m.Geometry);
          }
        }
      }
      Vector mv = new System.Windows.Vector(distP, 0.0);

      Scene2D sceneDimLines = new Scene2D();
      double yPosLine = -0.3;
      // The spacing of the dimension lines grows with the beam but is capped. For example, a 10
      // beam gives 0.2, and 20 or more gives 0.3.
      double dist = Math.Min(beamLength / 50, 0.3);
      DimensionPresenterSetup dimDef = new DimensionPresenterSetup()
      {
        DistDimLines = dist,
        DimensionTextHeight = Math.Abs(textHeight),
      };
      GLConverter convGl = new GLConverter();

      string lbl = string.Empty;

      // Reference points
      IdaComPoint2D fromPt = crv.StartPoint + mv;
      IdaComPoint2D toPt = crv.Segments.Last().EndPoint + mv;
      // Measuring from the member beginning spans the whole beam from 0 to beamLength, so the
      // lead-in and tail dimensions are not drawn.
      if (postionFrom == PositionXFrom.MemberXBeginning)
      {
        fromPt = default(Point);
        toPt = new Point(beamLength, 0);
      }

      // Dimensions
      // If fromPt is not beam start then add distance of fromPt from beam start
      if (Extension.IsGreater(fromPt.X, 0))
      {
        lbl = convGl.Convert(fromPt.X, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
        DimensionPresenterHelpers.AddDimH(new Point(0, yPosLine), new Point(fromPt.X, yPosLine), true, lbl, sceneDimLines, dimDef, null);
      }

      // Add distance of equal divisions
      lbl = convGl.Convert(stepX, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
      // The count is truncated. For example, a span of 10 with step 3 gives count 3 and remainder
      // 1, labelled "a 3 (1)". A span of 2 gives count 0, and the label is just the remainder "2".
      int count = (int)((toPt.X - fromPt.X) / stepX);
      lbl = count > 0 ? "a " + lbl : string.Empty;

      // Add distance of last fromPt from count equal divisions
      if (Extension.IsGreater(toPt.X - fromPt.X, count * stepX, 1e-10))
      {
        string lblrest = convGl.Convert(toPt.X - fromPt.X - count * stepX, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
        lbl = count > 0 ? lbl + " (" + lblrest + ")" : lblrest;
      }

      DimensionPresenterHelpers.AddDimH(new Point(fromPt.X, yPosLine), new Point(toPt.X, yPosLine), true, lbl, sceneDimLines, dimDef, null);

      // Distance of end of DM
      if (Extension.IsGreater(beamLength, toPt.X))
      {
        lbl = convGl.Convert(beamLength - toPt.X, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
        DimensionPresenterHelpers.AddDimH(new Point(toPt.X, yPosLine), new Point(beamLength, yPosLine), true, lbl, sceneDimLines, dimDef, null);
      }

      return sceneDimLines;
    }

    /// <summary>
    /// Writes each grid position's Y or Z value as text rotated 90° at its X. It returns a header
    /// describing the vertical reference through the out scene and adds dashed grid lines into
    /// sceneTendon. Returns null when either point list from TendonOperation is empty.
    /// </summary>
    private static Scene2D DrawTendonPointsYPosition(
      Scene2D sceneTendon, 
      System.Windows.Media.Matrix matrix, 
      double localScale,
      ITendon tendon, 
      IDesignMember designMember, 
      Projection2D plane, 
      double stepX,
      PositionXFrom postionFrom, 
      VerticalDistanceFrom verticalPosFrom, 
      double textHeight, 
      TendonOnXBeamDistRelatedTo verticalPosRelatedTo,
      double gridBarDiameter,
      out Scene2D dimGridXPositionsYZLabelFrom)
    { 
      // The out scene is assigned first, so every early return leaves it null.
      dimGridXPositionsYZLabelFrom = null;

      // Tendon dm offset
      double TendonDMOfst = TendonOperation.GetTendonDmOffest(designMember, tendon);

      // Equal divisions
      IList<Point> baseGridPts = TendonOperation.GetTenndonPositionYZByX(tendon, plane, postionFrom, TendonDMOfst, stepX);
      // There are two lists: baseGridPts are the points the dashed lines start from, and PtsByX
      // are the values printed as labels.
      if (baseGridPts == null || baseGridPts.Count < 1)
      {
        return null;
      }

      // Grid lines
      IList<Point> PtsByX = TendonOperation.GetTendonPositionYZByX(
        designMember, tendon, plane, postionFrom, verticalPosFrom, stepX, localScale, verticalPosRelatedTo, gridBarDiameter);
      if (PtsByX == null || PtsByX.Count < 1)
      {
        return null;
      }
      Matrix localMatrix = matrix;
      // This is the same vertically scaled copy of the matrix as in LabelTendonCurve; it is used
      // only for the dashed grid lines.
      localMatrix.Scale(1.0, localScale);

      Scene2D scenePositions = new Scene2D();
      string lbl;
      PLConverter conv = new PLConverter();
      foreach (var pt in PtsByX)
      {
        // Each label sits at its X on the line y = 0, with X not transformed.
        lbl = conv.Convert(pt.Y, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
        scenePositions.AddText(lbl, textHeight, new Point(pt.X, 0), 90.0, Scene2D.TextAlign.RightMiddle, null, null);
      }

      // The header names the reference in the following lines: the minimal or maximal tendon
      // coordinate (Y in the XY plane, Z otherwise) or the reference axis. In the XZ plane only,
      // it also adds whether the tendon centre or the spacer bar centre is measured.
      string szHeader = Res.RelatedTo;
      if (verticalPosFrom == VerticalDistanceFrom.MinimalTendon)
      {
        szHeader += "\n" + Res.Minimum + " ";
        szHeader += plane == Projection2D.XY ? "Y" : "Z";
      }
      else if (verticalPosFrom == VerticalDistanceFrom.MaximalTendon)
      {
        szHeader += "\n" + Res.Maximum + " ";
        szHeader += plane == Projection2D.XY ? "Y" : "Z";
      }
      else if (verticalPosFrom == VerticalDistanceFrom.ReferenceAxis)
      {
        szHeader += "\n" + Res.ReferenceAxis;
      }
      if (plane == Projection2D.XZ)
      {
        if (verticalPosRelatedTo == TendonOnXBeamDistRelatedTo.Center)
        {
          szHeader += "\n" + Res.CenterOfTendon;
        }
        else if (verticalPosRelatedTo == TendonOnXBeamDistRelatedTo.CenterOfGridBar)
        {
          szHeader += "\n" + Res.CentreOfSpacerBar;
        }
      }

      dimGridXPositionsYZLabelFrom = new Scene2D();
      dimGridXPositionsYZLabelFrom.AddText(szHeader, textHeight, default(Point), 0, Scene2D.TextAlign.LeftBottom, null, null);

      // Horizontalni osa u textu 
      if (sceneTendon != null)
      {
        var bb = sceneTendon.Bounds;
        // The grid lines end on a horizontal axis one fifth of the height below the top of the
        // bounds. For example, Top 0 and Height 10 give -2.
        double yAxis = bb.Top - bb.Height / 5;
        Scene2D.Pen pen = new Scene2D.Pen();
        pen.Dash(-0.0005);
        foreach (var pt in baseGridPts)
        {
          // The start point is transformed with the scaled matrix, while the end point keeps the
          // untransformed X at the axis height.
          sceneTendon.AddLine(localMatrix.Transform(pt), new Point(pt.X, yAxis), pen, null);
        }
      }

      return scenePositions;
    }
  }
}

/*
 * Turns rebar shape geometry, made of straight segments and three-point arcs, into plain 3D
 * polylines and point lists whose arcs are split into short chords.
 * ConvertRebarShapeToRebarGeometry drives the main path: it optionally offsets coinciding points,
 * then flattens the rebar polyline through ConvertRebarPolyLine3DToPointList and
 * ConvertPointListToPolyLine3D, and finally adds hooks and bends. The arc split happens in
 * ConvertArcSegment3DToPointList, which walks a rotating local frame. Every point list goes with a
 * parallel list of cumulative distances along the path, starting at 0.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;

namespace StructuralModelTools
{
  public static partial class Reinforcement3DOperations
  {
    /// <summary>
    /// Converts rebar shape (rebar geometry and hooks) to the rebar geometry as polyline 3D
    /// </summary>
    /// <param name="offsideSamePoints">If the points are on the same side, need to be offsided using offsideDirection vector (reinforcement was created along planar hooks)</param>
    /// <param name="offsideDirection">The direction to move offsided reinforcement inside the element (using reinforcement coordinates)</param>
    /// <param name="offsideValue">The offside value such that all points are still inside the bounding box of the element (moving additinally using offsideDirection vector)</param>
    public static CI.Geometry3D.IPolyLine3D ConvertRebarShapeToRebarGeometry(IRebarShape rebarShape,
                                                                      bool offsideSamePoints,
                                                                      double rebarDiameter,
                                                                      Vector3D offsideDirection,
                                                                      ref double offsideValue,
                                                                      double stepAngleDeg,
                                                                      bool addHooks,
                                                                      bool addBend,
                                                                      double radiusBendAll,
                                                                      double arcStepAngleBendDeg)
    {
      // A null shape, or a shape without rebar polyline geometry, yields null instead of an
      // exception, and so does a failed conversion further down.
      if (rebarShape == null) { return null; }
      // get polyline 3d
      IRebarPolyLine3D geometry = rebarShape.GetRebarPolyLine3D();
      if (geometry == null) { return null; }

      // offside points
      IRebarPolyLine3D geometry2 = geometry;
      // offsideValue is passed by ref, so the caller gets back whatever value OffsideSamePoints
      // leaves in it even though the geometry is only returned.
      if (offsideSamePoints)
      {
        bool usePlanarHooks = false;
        // Planar-hook handling is switched on as soon as either end carries a hook; it does not
        // need both.
        if (rebarShape.StartHook != null || rebarShape.EndHook != null) { usePlanarHooks = true; }
        geometry2 = geometry.OffsideSamePoints(usePlanarHooks, rebarDiameter, offsideDirection, ref offsideValue);
      }

      IPolyLine3D polyLine3D;
      // Arcs are chorded here using stepAngleDeg, so the hooks and bends added afterwards work on
      // a polyline made only of line segments.
      polyLine3D = StructuralModelTools.Reinforcement3DOperations.ConvertRebarPolyLine3DToPolyLine3D(geometry2, stepAngleDeg);
      if (polyLine3D == null) { return null; }

      // add hooks  and hook bends as needed
      return StructuralModelTools.Reinforcement3DOperations.ConvertPolyLine3DToRebarGeometry(polyLine3D,
                                                                        addHooks,
                                                                        rebarShape.StartHook,
                                                                        rebarShape.EndHook,
                                                                        addBend,
                                                                        radiusBendAll,
                                                                        arcStepAngleBendDeg);
    }

    /// <summary>
    /// Converts polyline 3d to rebar geometry with hooks and bends
    /// </summary>
    /// <param name="addHooks">Add hooks</param>
    /// <param name="addBend">Add all bends</param>
    /// <param name="radiusBendAll">Bending radius</param>
    /// <param name="arcStepAngleBendDeg">The increment of the one generated bend segment angle</param>
    public static IPolyLine3D ConvertPolyLine3DToRebarGeometry(IPolyLine3D polyLine3D, 
                                     bool addHooks, 
                                     IRebarHookBase startHook,
                                     IRebarHookBase endHook,
                                     bool addBend, 
                                     double radiusBendAll, 
                                     double arcStepAngleBendDeg)
    {
      // With both flags false, the same instance passed in is returned.
      if (polyLine3D == null) { return null; }
      IPolyLine3D geometry = polyLine3D;

      // add hooks
      if (addHooks) { geometry = StructuralModelTools.Reinforcement3DOperations.AddHooks(geometry, startHook, endHook, addBend, arcStepAngleBendDeg); }

      // create bends if need 
      if (addBend) { geometry = StructuralModelTools.Reinforcement3DOperations.CreateBends(geometry, radiusBendAll, arcStepAngleBendDeg); }

      return geometry;
    }

    /// <summary>
    /// Converts rebar geometry to polyline geometry
    /// </summary>
    public static IPolyLine3D ConvertRebarPolyLine3DToPolyLine3D(IRebarPolyLine3D rebarPolyLine3D)
    {
      // This overload takes no step angle and builds the polyline with CreatePolyLine3D, then
      // strips zero-length segments through RemoveZeroSegment.
      return StructuralModelTools.Reinforcement3DOperations.RemoveZeroSegment(StructuralModelTools.Reinforcement3DOperations.CreatePolyLine3D(rebarPolyLine3D));
    }

    internal static IPolyLine3D ConvertRebarPolyLine3DToPolyLine3D(IRebarPolyLine3D rebarPolyLine3D, double stepAngleDeg)
    {
      if (rebarPolyLine3D == null) { return null; }
      List<IRebarPoint3D> points;
      List<double> pointsDistances;

      // A polyline with no segments leaves points null, which is turned into a null result on the
      // next line.
      StructuralModelTools.Reinforcement3DOperations.ConvertRebarPolyLine3DToPointList(rebarPolyLine3D, stepAngleDeg, out points, out pointsDistances);
      if (points == null) { return null; }

      // get poly line 3d
      IPolyLine3D polyLine3D;
      Reinforcement3DOperations.PolyLine3DRelativePositions positions;
      // The relative positions from this overload are not filled in and are dropped; only the
      // polyline of straight chords is returned.
      StructuralModelTools.Reinforcement3DOperations.ConvertPointListToPolyLine3D(points, out polyLine3D, out positions);
      return polyLine3D;
    }

    /// <summary>
    ///  Converts  IRebarPolyLine3D to a segment IRebarPoint3D + straight lines and circle arcs defined by 3 points 
    /// </summary>
    public static IList<ISegment3D> ConvertRebarPolyLine3DToSegment3D(IRebarPolyLine3D rebarPolyLine3D)
    {
      // Each output segment starts where the previous one ended, beginning at StartPointR, because
      // the rebar segments store only their end and, for arcs, intermediate points.
      var result = new List<ISegment3D>();
      var newRebarPolyLine3D = rebarPolyLine3D;
      var startPoint = newRebarPolyLine3D.StartPointR;
      for (int i = 0; i < newRebarPolyLine3D.NumberOfRebarSegment3DBase; i++)
      {
        var base3DArray = newRebarPolyLine3D.GetRebarSegment3DBase(i);
        if (base3DArray is IRebarSegment3DLine)
        {
          result.Add(MathOperations.CreateLineSegment3D(startPoint, ((IRebarSegment3DLine)base3DArray).EndPointR));
        }
        else if (base3DArray is IRebarSegment3DArc3Pts)
        {
          var arc = base3DArray as IRebarSegment3DArc3Pts;
          // An arc is rebuilt from three points: the running start, the arc's PointR as the point
          // between, and its EndPointR.
          result.Add(MathOperations.CreateArcSegment3D(startPoint, arc.PointR, arc.EndPointR));
        }
        else
        {
          // Segment types other than line and three-point arc are rejected rather than skipped, so
          // the output never has gaps.
          throw new NotSupportedException();
        }
        startPoint = base3DArray.EndPointR;
      }
      return result;
    }

    /// <summary>
    /// Converts points (IRebarPoint3D) to polyline 3D
    /// </summary>
    public static void ConvertPointListToPolyLine3D(List<IRebarPoint3D> points, out IPolyLine3D polyLine3D, out PolyLine3DRelativePositions relativePositionAlongPolyLine3D)
    {
      polyLine3D = null;
      relativePositionAlongPolyLine3D = null;
      if (points == null) { return; }

      // create polyline 3d
      polyLine3D = new PolyLine3D();
      // N points give N-1 line segments, so one point gives an empty polyline and an empty list
      // makes the loop bound -1 with no iterations.
      for (int i = 0; i < points.Count - 1; i++)
      {
        // get line segment
        var segment = MathOperations.CreateLineSegment3D(new RebarPoint3D(points[i]), new RebarPoint3D(points[i + 1]));
        polyLine3D.AddSegment(segment);
      }
    }

    /// <summary>
    /// Same chaining as the overload above, but the projected points also carry their relative
    /// position along the path, and these are recorded for each segment.
    /// </summary>
    public static void ConvertPointListToPolyLine3D(List<RebarPoint3DProjected> points, out IPolyLine3D polyLine3D, out PolyLine3DRelativePositions relativePositionAlongPolyLine3D)
    {
      polyLine3D = null;
      relativePositionAlongPolyLine3D = null;
      if (points == null) { return; }

      polyLine3D = new PolyLine3D();
      // The positions container is bound to the polyline it describes and is filled one entry per
      // segment, in the same order as AddSegment.
      relativePositionAlongPolyLine3D = new PolyLine3DRelativePositions(polyLine3D);
      for (int i = 0; i < points.Count - 1; i++)
      {
        // get line segment
        LineSegment3D segment = MathOperations.CreateLineSegment3D(new RebarPoint3D(points[i]), new RebarPoint3D(points[i + 1]));
        polyLine3D.AddSegment(segment);

        // get relative positions for the segment in the polyline
        LineSegment3DRelativePositions lineSegmentRelPos = new LineSegment3DRelativePositions(segment, points[i].RelativePositionAlongPolyLine3D, points[i + 1].RelativePositionAlongPolyLine3D);
        relativePositionAlongPolyLine3D.Add(lineSegmentRelPos);
      }
    }


    public static void ConvertRebarPolyLine3DToPointList(IRebarPolyLine3D geometry, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
    {
      points = null;
      distancesAlongPath = null;
      // A missing geometry or one with zero segments leaves both outputs null rather than empty.
      if (geometry == null || geometry.NumberOfRebarSegment3DBase <= 0) { return; }
      points = new List<IRebarPoint3D>();
      distancesAlongPath = new List<double>();

      // start
      double totalDistance = 0;
      // distancesAlongPath stays index-aligned with points: the start point gets 0 and each later
      // point gets the cumulative length up to it.
      double totalDistanceTemp = 0;
      IRebarPoint3D startPoint = geometry.StartPointR;
      points.Add(new RebarPoint3D(startPoint));
      totalDistanceTemp = 0;
      distancesAlongPath.Add(totalDistanceTemp);
      totalDistance = totalDistanceTemp;

      // loop all segments
      for (int i = 0; i < geometry.NumberOfRebarSegment3DBase; i++)
      {
        // get segment
        IRebarSegment3DBase segment = geometry.GetRebarSegment3DBase(i);
        if (segment is IRebarSegment3DLine)
        {
          // add segment points
          points.Add(new RebarPoint3D(segment.EndPointR));
          // startPoint holds the previous segment's end and is advanced at the bottom of the loop,
          // so this is the straight length of the current segment.
          totalDistance += MathOperations.GetDistance(startPoint, segment.EndPointR);
          distancesAlongPath.Add(totalDistance);
        }
        else if (segment is IRebarSegment3DArc3Pts)
        {
          IRebarSegment3DArc3Pts arc = segment as IRebarSegment3DArc3Pts;
          List<IRebarPoint3D> pointsSegment = null;
          List<double> distancesSegment = null;
          StructuralModelTools.Reinforcement3DOperations.ConvertRebarSegment3DArc3PtsToPointList(startPoint, arc, stepAngleDeg, out pointsSegment, out distancesSegment);
          // Index 0 of the arc's points is the arc start, which the previous iteration has already
          // added, so it is skipped to avoid a duplicate point.
          for (int j = 1; j < pointsSegment.Count; j++)
          {
            // after the first point
            points.Add(new RebarPoint3D(pointsSegment[j]));
            // Arc distances start from 0 at the arc's own start and are shifted by the length so
            // far. Example: after a 2.0 line, a quarter arc of radius 1 with a 30° step gives path
            // distances 2.52, 3.05 and 3.57.
            distancesAlongPath.Add(totalDistance + distancesSegment[j]);
          }
          // The last entry of the arc's distances is its full length, and it becomes the base for
          // the segments that follow.
          totalDistance += distancesSegment[distancesSegment.Count - 1];
        }
        else
        {
          throw new NotSupportedException();
        }

        startPoint = segment.EndPointR;
      }
    }

    /// <summary>
    /// Converts arc segment 3D to list of points (IRebarPoint3D)
    /// </summary>
    public static void ConvertRebarSegment3DArc3PtsToPointList(IRebarPoint3D startPoint, IRebarSegment3DArc3Pts rebarSegment3DArc3Pts, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
    {
      points = new List<IRebarPoint3D>();
      distancesAlongPath = new List<double>();
      // The three stored points are turned back into a geometric arc so the shared chording
      // routine can be reused.
      var arc = MathOperations.CreateArcSegment3D(startPoint, rebarSegment3DArc3Pts.PointR, rebarSegment3DArc3Pts.EndPointR);
      List<IRebarPoint3D> pointsSegment = null;
      // The arc's distances are passed on unchanged; only the points are rewrapped as
      // RebarPoint3D.
      StructuralModelTools.Reinforcement3DOperations.ConvertArcSegment3DToPointList(arc, stepAngleDeg, out pointsSegment, out distancesAlongPath);
      for (int i = 0; i < pointsSegment.Count; i++)
      {
        points.Add(new RebarPoint3D(pointsSegment[i]));
      }
    }

    /// <summary>        
    /// Converts line segment to a list of points (IRebarPoint3D)
    /// </summary>        
    public static void ConvertLineSegment3DToPointList(ILineSegment3D line, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
    {
      points = new List<IRebarPoint3D>();
      distancesAlongPath = new List<double>();
      points.Add(new RebarPoint3D(line.StartPointR));
      distancesAlongPath.Add(0);
      points.Add(new RebarPoint3D(line.EndPointR));
      // The second distance is the straight length of the line, so a line always gives exactly two
      // points.
      distancesAlongPath.Add(MathOperations.GetDistance(line.StartPointR, line.EndPointR));
    }

    /// <summary>
    /// Converts arc segment 3D to list of points (IRebarPoint3D)
    /// </summary>    
    public static void ConvertArcSegment3DToPointList(IArcSegment3D arc, double stepAngleDeg, out List<IRebarPoint3D> points, out List<double> distancesAlongPath)
    {
      points = new List<IRebarPoint3D>();
      distancesAlongPath = new List<double>();
      // When MathOperations.EqualToValue accepts the step against 1E-9, the step is replaced by 1
      // degree before it is used as a divisor below.
      if (MathOperations.EqualToValue(stepAngleDeg, 1E-9))
      {
        stepAngleDeg = 1;
      }

      // Axis system
      IPoint3D planeCenter = new Point3D();
      bool bResult = arc.GetCenter(ref planeCenter);
      Vector3D dirZ = GeomOperation.GetNormal(arc, 1E-9).Normalized;
      double radius = arc.GetRadius();
      // The local X axis points from the arc centre to the start point, so the start lies at angle
      // 0 and distance radius in the local frame.
      Vector3D localOX = GeomOperation.Subtract(arc.StartPointR, planeCenter).Normalized;
      // The second frame axis comes from the product of the arc normal and the local X axis, which
      // fixes how the frame turns when it is rotated about dirZ below.
      Vector3D localOZ = (dirZ * localOX).Normalized;
      var axisLCS = new Matrix44(planeCenter, localOX, localOZ);

      // endPosition
      IPoint3D endPositionLCS = axisLCS.LocalPoint(arc.EndPointR);
      IPoint3D centerLCS = axisLCS.LocalPoint(planeCenter);
      double startAngle = 0;
      // startAngle is 0, so the sweep equals the end point's polar angle measured in the local
      // frame from the start direction.
      double endAngle = MathOperations.GetAngleBetween0and2PI(endPositionLCS.X - centerLCS.X,
                      endPositionLCS.Y - centerLCS.Y);

      if (endAngle - startAngle > 2 * Math.PI)
      {
        endAngle = startAngle + 2 * Math.PI;
      }
      double angle = endAngle - startAngle;
      double angleDeg = angle * 180 / Math.PI;
      // A sweep no larger than one step needs no intermediate points, and its length is the exact
      // arc length radius × angle.
      if (MathOperations.Abs(angleDeg) <= stepAngleDeg)
      {
        // there are only start and end points
        points.Add(new RebarPoint3D(arc.StartPointR));
        distancesAlongPath.Add(0);
        points.Add(new RebarPoint3D(arc.EndPointR));
        distancesAlongPath.Add(radius * MathOperations.Abs(angle));
        return;
      }

      // compute number of steps
      int numSteps = (int)MathOperations.Round(MathOperations.Abs(angleDeg) / stepAngleDeg);
      double arcStepAngle = angle / numSteps;

      // add first point
      points.Add(new RebarPoint3D(arc.StartPointR));
      distancesAlongPath.Add(0);

      // This point stays fixed in the local frame, and each rotation of the frame moves its global
      // image one step further along the arc.
      IPoint3D ptPositionLCS = new Point3D(radius, 0, 0);
      double totalDistance = 0;
      // Only numSteps-1 points are computed; the end point is appended as given, so rounding in
      // the rotations never moves the arc end.
      for (int i = 0; i < numSteps - 1; i++)
      {
        // rotate LCS
        axisLCS.Rotate(arcStepAngle, dirZ);

        // Get global point of ptPositionLCS
        IPoint3D ptPositionGCS = axisLCS.GlobalPoint(ptPositionLCS);
        points.Add(new RebarPoint3D(ptPositionGCS));

        // totalDistance adds up the angle in radians, and multiplying it by radius gives the arc
        // length. Example: radius 10, 90° in 3 steps gives 5.236 and 10.472, then 15.708 at the
        // end.
        totalDistance += arcStepAngle;
        distancesAlongPath.Add(radius * MathOperations.Abs(totalDistance));
      }

      // add last point
      points.Add(new RebarPoint3D(arc.EndPointR));
      distancesAlongPath.Add(radius * MathOperations.Abs(angle));
    }
  }
}

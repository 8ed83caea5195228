/*
 * Geometry helpers for rebar modelling. They map a position on one item of a path to a 0–1
 * fraction of the whole path, measure angles and arc lengths, and find a point's distance along
 * chains of 1D members. They also move, rotate or transform rebar points and hooks in place. The
 * four GetRelativePositionAlongPath overloads share one formula over different path types. The
 * transform helpers write results back into the objects passed in, so callers see the changes
 * directly.
 */
using CI.Geometry2D;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
  public static partial class Reinforcement3DOperations
  {
    /// <summary>
    /// Adds up the lengths of the items before itemIndex, plus the given fraction of the current
    /// item, and divides by the whole path length. For item lengths 2, 3 and 5 with itemIndex 1 and
    /// 0.5, this gives (2 + 1.5) / 10 = 0.35. It returns false for an index out of range or a
    /// zero-length path, and the out value stays 0.
    /// </summary>
    public static bool GetRelativePositionAlongPath(IRebarParentElementDesignMember path,
      int itemIndex, double relativePositionOnItem, out double relativePositionAlongPath)
    {
      relativePositionAlongPath = 0;
      int nrItems = path.ElementsCount;
      if (itemIndex < 0 || itemIndex >= nrItems)
      {
        return false;
      }
      double pathLength = path.XLength;
      if (MathPrecision.Equals(pathLength, 0))
      {
        return false;
      }

      double prevElementLengths = 0.0;
      for(int i = 0; i < itemIndex; i++)
      {
        prevElementLengths += path.GetElementXLength(i);
      }

      double currentItemLength = path.GetElementXLength(itemIndex);
      relativePositionAlongPath = (prevElementLengths + currentItemLength * relativePositionOnItem) / pathLength;
      return true;
    }

    public static bool GetRelativePositionAlongPath(IMember1D path, int itemIndex,
      double relativePositionOnItem, out double relativePositionAlongPath)
    {
      // Converts the member to its polyline, so the result follows that polyline's segments.
      return GetRelativePositionAlongPath(path.GetPolyLine3D(), itemIndex,
        relativePositionOnItem, out relativePositionAlongPath);
    }

    public static bool GetRelativePositionAlongPath(IPolyLine3D path, int itemIndex,
      double relativePositionOnItem, out double relativePositionAlongPath)
    {
      relativePositionAlongPath = 0;
      int nrItems = path.Count();
      if (itemIndex < 0 || itemIndex >= nrItems)
      {
        return false;
      }
      double pathLength = path.Length();
      if (MathPrecision.Equals(pathLength, 0))
      {
        return false;
      }

      double prevElementLengths = 0.0;
      for (int i = 0; i < itemIndex; i++)
      {
        // A null segment before itemIndex adds nothing to the prefix sum. The current item is not
        // checked this way.
        var segment = path.ElementAt(i);
        if (segment != null)
        {
          prevElementLengths += segment.Length();
        }
      }

      double currentItemLength = path.ElementAt(itemIndex).Length();
      relativePositionAlongPath = (prevElementLengths + currentItemLength * relativePositionOnItem) / pathLength;
      return true;
    }

    public static bool GetRelativePositionAlongPath(List<IPolyLine3D> path, int itemIndex,
      double relativePositionOnItem, out double relativePositionAlongPath)
    {
      relativePositionAlongPath = 0;
      int count = path.Count();
      if (itemIndex < 0 || itemIndex >= count)
      {
        return false;
      }
      // With a single polyline, the local fraction already is the path fraction, so the
      // zero-length check further down is never reached.
      if (count == 1)
      {
        relativePositionAlongPath = relativePositionOnItem;
        return true;
      }
      double length = 0;
      // Each length is computed once and cached, so the total and the prefix sum come from the
      // same values.
      var lengths = new List<double>(count);
      for (int i = 0; i < count; i++)
      {
        var curL = path.ElementAt(i).Length();
        lengths.Add(curL);
        length += curL;
      }
      if (MathPrecision.Equals(length, 0.0))
      {
        return false;
      }
      double prevL = 0;
      for (int i = 0; i < itemIndex; i++)
      {
        prevL += lengths[i];
      }
      double currItemLength = lengths[itemIndex];
      relativePositionAlongPath = (prevL + currItemLength * relativePositionOnItem) / length;
      return true;
    }

    internal static double Distance(IPoint3D point1, IPoint3D point2)
    {
      return Math.Sqrt(Math.Pow(point2.X - point1.X, 2.0) +
         Math.Pow(point2.Y - point1.Y, 2.0) + Math.Pow(point2.Z - point1.Z, 2.0));
    }

    internal static double ArcTanProblem(double x, double y)
    {
      double angle;

      // Zero x is handled here because y / x would otherwise divide by zero.
      if (((x == 0) && (y > 0)))
      {
        angle = (Math.PI * 0.5);
      }
      else if (((x == 0) && (y < 0)))
      {
        angle = ((3.0 * Math.PI) * 0.5);
      }
      else
      {
        angle = Math.Atan(y / x);
      }

      if (x < 0)
      {
        angle += Math.PI;
      }

      if (((x > 0) && (y < 0)))
      {
        angle += (2 * Math.PI);
      }
      return angle;
    }

    /// <summary>
    /// Same job as ArcTanProblem, but based on Math.Atan2. Atan2 already resolves the quadrant, so
    /// only negative results need shifting.
    /// </summary>
    internal static double GetAngle2D(double dX, double dY)
    {
      double angle = 0;

      if (((dX == 0) && (dY > 0)))
      {
        angle = 1.5707963267949;
      }
      else if (((dX == 0) && (dY < 0)))
      {
        angle = ((3.0 * Math.PI) * 0.5);
      }
      else
      {
        angle = Math.Atan2(dY, dX);   //p.x v poradi obratene nez je v soucasnem v matematice
      }

      if (angle < 0)
      {
        angle += 6.28318530717959;
      }

      return angle;
    }

    /// <summary>
    /// The clamp keeps rounding error from pushing the dot product outside Acos's domain, which
    /// would give NaN. The result lies in [0, pi]. It is the real angle only when u and v are unit
    /// vectors, because the dot product is not normalised here.
    /// </summary>
    public static double AngleBetweenTwoVectors(Vector3D u, Vector3D v)
    {
      double angleCar; //angle of arc in radians

      double dProduct = Vector3DOperations.DotProduct(u, v);
      if (dProduct < -1)
      {
        dProduct = -1;
      }
      else if (dProduct > 1)
      {
        dProduct = 1;
      }
      angleCar = Math.Acos(dProduct);

      return angleCar;
    }

    /// <summary>
    /// Builds a local frame at the centre point. Its X axis runs along the line between the start
    /// point and the centre, its Y axis is arcNormal crossed with X, and its Z axis is the normal.
    /// It then measures the end point's angle in that plane with GetAngle2D. The start angle is
    /// fixed at 0, so the sweep is that angle, kept in [0, 2pi), and the length is radius times
    /// sweep.
    /// </summary>
    public static double GetArcLength(IPoint3D centerPoint, IPoint3D startPoint,
      IPoint3D endPoint, Vector3D arcNormal, double arcRadius)
    {
      Vector3D vXAxis;
      Vector3D vYAxis;
      Vector3D arcV = Vector3DOperations.Create(startPoint, centerPoint);
      vXAxis = arcV.GetUnitVector();
      arcV = Vector3DOperations.CrossProduct(arcNormal, vXAxis);
      vYAxis = arcV.GetUnitVector();
      var lcs = Matrix44Operations.CreateLCSFromXYZVectors(centerPoint, vXAxis, vYAxis, arcNormal);
      IPoint3D transPoint = Matrix44Operations.TransformPoint(lcs, endPoint);

      IPoint3D transCenterPoint = Matrix44Operations.TransformPoint(lcs, centerPoint);

      double startAngle = 0;
      double endAngle = Reinforcement3DOperations.
        GetAngle2D(transPoint.X - transCenterPoint.X,
        transPoint.Y - transCenterPoint.Y);
      if (endAngle - startAngle > Math.PI * 2)
      {
        endAngle = startAngle + (Math.PI * 2);
      }
      double sweepAngle = endAngle - startAngle;
      return arcRadius * sweepAngle;
    }

    /// <summary>
    /// Returns 0 for a null list. Each polyline's Length() is added in list order.
    /// </summary>
    public static double GetLengthPolyLine3DCollection(List<IPolyLine3D> polyLine3DCollection)
    {
      if (polyLine3DCollection == null)
      {
        return 0;
      }
      double nLength = 0.0;
      for (int i = 0; i < polyLine3DCollection.Count(); i++)
      {
        nLength += polyLine3DCollection[i].Length();
      }
      return nLength;
    }


    /// <summary>
    /// The dot product of (point - origin) with the normal is the signed distance to the plane,
    /// scaled by the normal's length. The 1e-09 tolerance is therefore only a true distance when
    /// the normal is a unit vector.
    /// </summary>
    private static bool IsPointLieOnPlane(IPoint3D planeOrigin, Vector3D planeNormal,
    IPoint3D pointToCheck)
    {
      bool bResult = false;
      if (MathPrecision.Equals(Vector3DOperations.DotProduct(new Vector3D(pointToCheck.X - planeOrigin.X,
        pointToCheck.Y - planeOrigin.Y,
        pointToCheck.Z - planeOrigin.Z), planeNormal), 0, 1e-09))
      {
        bResult = true;
      }
      return bResult;
    }

    /// <summary>
    /// Returns false with a null location and a zero tangent when there is no intersection.
    /// Otherwise it takes the first result entry as the location. When that entry is a segment, the
    /// tangent comes from the segment's transform matrix at the reported relative position. In
    /// every other case the tangent stays zero.
    /// </summary>
    private static bool GetIntersectionPolyLine3DAndPlane(IPolyLine3D polyLine3D, IPoint3D planeOrigin,
    Vector3D planeNormal, out IPoint3D intersectionLocation, out Vector3D intersectionTangent,
    out double relativePositionAlongPolyLine3D)
    {
      intersectionLocation = null;
      intersectionTangent = new Vector3D();
      relativePositionAlongPolyLine3D = 0.0;
      Reinforcement3DOperations.PlaneIntersectionResult planeIntersectionResult =
        polyLine3D.GetIntersectionWithPlane(planeNormal, planeOrigin, 1e-09);
      if (planeIntersectionResult is null)
      {
        return false;
      }
      intersectionLocation = planeIntersectionResult.Result.First().CheckAndConvertToPoint3D();
      relativePositionAlongPolyLine3D = planeIntersectionResult.RelativePositionOnPolyLine3D;
      ISegment3D vertexSegment = planeIntersectionResult.Result.First() as ISegment3D;
      double relativePositionToplaneVertex = planeIntersectionResult.RelativePositionToplaneVertex;
      if (vertexSegment != null)
      {
        IMatrix44 transformMatrixTangentTo = vertexSegment.GetTransformMatrixTo(relativePositionToplaneVertex);

        if (transformMatrixTangentTo != null)
        {
          Vector3D transformVectorTangentToOld = transformMatrixTangentTo.ToVector3D();
          intersectionTangent.X = transformVectorTangentToOld.X;
          transformVectorTangentToOld = transformMatrixTangentTo.ToVector3D();
          intersectionTangent.Y = transformVectorTangentToOld.Y;
          transformVectorTangentToOld = transformMatrixTangentTo.ToVector3D();
          intersectionTangent.Z = transformVectorTangentToOld.Z;
        }
      }

      return true;
    }

    /// <summary>
    /// Walks members and their elements in order and adds up their lengths until it finds an
    /// element on which the point projects. It then adds the partial length along that element and
    /// returns true. If no element matches, it returns false and absolutePosition holds the total
    /// length walked.
    /// </summary>
    public static bool GetPerpendigularToMember1D(List<IMember1D> members, IPoint3D point,
      out Double absolutePosition)
    {
      absolutePosition = 0;
      if (members == null)
      {
        return false;
      }

      for (int i = 0; i < members.Count(); i++)
      {
        IMember1D currentMember = members[i];
        // Null members are skipped and add no length.
        if (currentMember != null)
        {
          foreach (IElement1D element in currentMember.GetElements1D())
          {
            double length = element.GetLocalCSwithPosition().Length();
            double relDist = -1;
            if (element.GetLocalCSwithPosition().IsPointOnMember(point, ref relDist))
            {
              double partialLength = relDist * length;
              // Only considers valid position of the point against the member if in range [0, length]
              if (MathPrecision.Ge(partialLength, 0, 0.0001) && MathPrecision.Le(partialLength, length, 0.0001))
              {
                absolutePosition += partialLength;
                return true;
              }
            }

            // Runs for every element that did not accept the point, so later positions stay
            // measured from the start of the first member.
            absolutePosition += length;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Rotates the points in place about an axis parallel to global X through insertPoint. The
    /// three passes must stay in this order. Shifting to the origin first makes the rotation turn
    /// about insertPoint instead of the global origin, and the last pass shifts the points back.
    /// </summary>
    public static void RotateXRebarShapePoints(IList<IRebarPoint3D> rebarPoints, IPoint3D insertPoint,
  double angleXRad)
    {
      if (rebarPoints is null || rebarPoints.Count <= 0)
      {
        return;
      }
      // A zero angle leaves the points unchanged, so all the work is skipped.
      if (MathPrecision.Equals(angleXRad, 0))
      {
        return;
      }
      Matrix44 moveMatrix;

      for (int i = 0; i < rebarPoints.Count; i++)
      {
        var pt = rebarPoints[i];
        pt.X -= insertPoint.X;
        pt.Y -= insertPoint.Y;
        pt.Z -= insertPoint.Z;
      }
      moveMatrix = Matrix44Operations.Create();
      moveMatrix.Rotate(angleXRad, new Vector3D(1, 0, 0));
      for (int i = 0; i < rebarPoints.Count; i++)
      {
        var loc = moveMatrix.TransformPoint(rebarPoints[i]);
        rebarPoints[i].X = loc.X;
        rebarPoints[i].Y = loc.Y;
        rebarPoints[i].Z = loc.Z;
      }

      for (int i = 0; i < rebarPoints.Count; i++)
      {
        var cp = rebarPoints[i];
        cp.X += insertPoint.X;
        cp.Y += insertPoint.Y;
        cp.Z += insertPoint.Z;
      }
    }

    /// <summary>
    /// Each point is moved in place through its own Translate method.
    /// </summary>
    public static void TranslateRebarShapePoints(IList<IRebarPoint3D> rebarPoints, Vector3D translation)
    {
      if (rebarPoints is null || rebarPoints.Count <= 0)
      {
        return;
      }

      for (int i = 0; i < rebarPoints.Count; i++)
      {
        rebarPoints[i].Translate(translation);
      }
    }

    public static void TranslateRebarShapePoint(IPoint3D rebarPoint, Vector3D translation)
    {
      if (rebarPoint == null)
      {
        return;
      }
      rebarPoint.X += translation.X;
      rebarPoint.Y += translation.Y;
      rebarPoint.Z += translation.Z;
    }

    /// <summary>
    /// Applies one matrix to the primary points and to both hooks. Null hooks are passed through
    /// and ignored by TransformRebarHooksToLCS.
    /// </summary>
    public static void TransformRebarShapeToLCS(IRebarShape rebarshape, IMatrix44 lcs)
    {
      if (rebarshape == null)
      {
        return;
      }
      if (lcs == null)
      {
        return;
      }

      TransformRebarPointsListToLCS(rebarshape.RebarPointsPrimary, lcs);
      TransformRebarHooksToLCS(rebarshape.HookPoint1, lcs);
      TransformRebarHooksToLCS(rebarshape.HookPoint2, lcs);
    }

    public static void TransformRebarHooksToLCS(IRebarHookBase rebarHook, IMatrix44 lcs)
    {
      if (rebarHook == null)
      {
        return;
      }
      if (lcs == null)
      {
        return;
      }
      // An identity matrix would leave the hook unchanged, so it returns early.
      if (lcs.IsApproximateIdentity(false))
      {
        return;
      }
      var temp = rebarHook;
      // Only bend hooks are supported: their Location is replaced by the transformed location. Any
      // other non-null hook type throws once the matrix is not identity.
      if (temp is IRebarHookBend)
      {
        var loc = lcs.CalculateLocation(temp.Location);
        temp.Location = loc;
        return;
      }
      else
        throw new Exception();
    }
    public static void TransformRebarPointToLCS(IRebarPoint3D rebarPoint, IMatrix44 lcs)
    {
      TransformPoint3DToLCS(rebarPoint, lcs);
    }

    /// <summary>
    /// The transformed coordinates are copied back into the same point object instead of returning
    /// a new point.
    /// </summary>
    public static void TransformPoint3DToLCS(IPoint3D rebarPoint, IMatrix44 lcs)
    {
      if (rebarPoint == null)
      {
        return;
      }
      if (lcs == null)
      {
        return;
      }
      var tPoint = lcs.TransformPoint(rebarPoint);
      rebarPoint.X = tPoint.X;
      rebarPoint.Y = tPoint.Y;
      rebarPoint.Z = tPoint.Z;
    }
  }
}

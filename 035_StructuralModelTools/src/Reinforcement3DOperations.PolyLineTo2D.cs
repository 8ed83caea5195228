using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
	public static partial class Reinforcement3DOperations
	{
		internal static bool GetPlaneIntersection(IPolyLine3D polyline, Vector3D n, IPoint3D p0, ref List<PlaneIntersectionResult> result, double tolerance)
		{
			bool intersectionFound = false;
			List<PlaneIntersectionOperation.PlaneIntersection> list = new List<PlaneIntersectionOperation.PlaneIntersection>();
			for (int i = 0; i < polyline.Count(); i++)
			{
                if (PlaneIntersectionOperation.GetPlaneIntersections(polyline.Segment(i), n, p0, ref list, tolerance))
                {
                    var lastResult = list[list.Count - 1];
                    var r1 = new PlaneIntersectionResult();
                    r1.Result = lastResult;
                    polyline.GetWidthDirectionAndPositionOfPoint3D(i, lastResult.Point, out r1.RelativePositionOnPolyLine3D);
                    result.Add(r1);
						intersectionFound = true;
                }
			}
			return intersectionFound;
		}

		private static PlaneIntersectionResult FindNearestPoint(IEnumerable<PlaneIntersectionResult> from, IPoint3D to)
		{
			PlaneIntersectionResult result = null;
			double nearestDistance = double.PositiveInfinity;
			foreach (PlaneIntersectionResult item in from)
			{
				double distance = ((Vector3D)item.Result.Point).Distance((Vector3D)to);
				if (distance < nearestDistance)
				{
					result = item;
					nearestDistance = distance;
				}
			}
			return result;
		}

		private static IPoint3D TransformPoint_PolyLine3DToPolyLine2D(IPoint3D point, LCSysAtPath lcs, bool includeEcc)
		{
			if (lcs == null)
			{
				return point;
			}
			IPoint3D iPoint3D = null;
			if (includeEcc)
			{
				iPoint3D = lcs.TransformWithEccentricity(point);
			}
			else
			{
				iPoint3D = lcs.TransformWithoutEccentricity(point);
			}
			if (iPoint3D != null)
			{
				return iPoint3D;
			}
			return point;
		}

		public static IPolyLine2D ConvertPolyLine3DToPolyLine2D_YZ(IPolyLine3D source, LCSysAtPath lcsAtPath, bool includeEcc)
		{
			if (source == null)
			{
				return null;
			}
			IEnumerable<ISegment3D> segments = source.Segments();
			if (segments.Count() <= 0)
			{
				return null;
			}
			PolyLine2D polyLine2D = new PolyLine2D();
			IMatrix44 matrix = null;
			if (lcsAtPath != null)
			{
				if (includeEcc)
				{
					matrix = lcsAtPath.TransformMatrixFromEccentricLCS();
				}
				else
				{
					matrix = lcsAtPath.TransformMatrixToNecessityLCS();
				}
			}
			IPoint3D startPoint = null;
			startPoint = ((matrix != null) ? matrix.TransformPoint(segments.ElementAt(0).StartPoint) : segments.ElementAt(0).StartPoint);
			polyLine2D.StartPoint = new IdaComPoint2D(startPoint.Y, startPoint.Z);
			foreach (ISegment3D segment in segments)
			{
				if (segment is ILineSegment3D)
				{
					IPoint3D endPoint = null;
					endPoint = ((matrix == null) ? segment.EndPoint : matrix.TransformPoint(segment.EndPoint));
					LineSegment2D lineSegment = new LineSegment2D(new IdaComPoint2D(endPoint.Y, endPoint.Z));
					polyLine2D.Segments.Add(lineSegment);
					continue;
				}
				if (segment is IArcSegment3D)
				{
					IArcSegment3D arcSegment = segment as IArcSegment3D;
					IPoint3D endPoint = null;
					endPoint = ((matrix == null) ? arcSegment.EndPoint : matrix.TransformPoint(arcSegment.EndPoint));
					IdaComPoint2D end2D = new IdaComPoint2D(endPoint.Y, endPoint.Z);
					IPoint3D midPoint = null;
					midPoint = ((matrix == null) ? arcSegment.MidPoint : matrix.TransformPoint(arcSegment.MidPoint));
					IdaComPoint2D mid2D = new IdaComPoint2D(midPoint.Y, midPoint.Z);
					CircularArcSegment2D item = new CircularArcSegment2D(end2D, mid2D);
					polyLine2D.Segments.Add(item);
					continue;
				}
				throw new ArgumentException();
			}
			return polyLine2D;
		}

		public static IPolyLine2D ConvertPolyLine3DToPolyLine2D_ZY(IPolyLine3D source, LCSysAtPath lcsAtPath, bool includeEcc)
		{
			if (source == null)
			{
				return null;
			}
			IEnumerable<ISegment3D> segments = source.Segments();
			if (segments.Count() <= 0)
			{
				return null;
			}
			PolyLine2D polyLine2D = new PolyLine2D();
			IMatrix44 matrix = null;
			if (lcsAtPath != null)
			{
				if (includeEcc)
				{
					matrix = lcsAtPath.TransformMatrixFromEccentricLCS();
				}
				else
				{
					matrix = lcsAtPath.TransformMatrixToNecessityLCS();
				}
			}
			IPoint3D startPoint = null;
			startPoint = ((matrix != null) ? matrix.TransformPoint(segments.ElementAt(0).StartPoint) : segments.ElementAt(0).StartPoint);
			polyLine2D.StartPoint = new IdaComPoint2D(startPoint.Z, startPoint.Y);
			foreach (ISegment3D segment in segments)
			{
				if (segment is ILineSegment3D)
				{
					IPoint3D endPoint = null;
					endPoint = ((matrix == null) ? segment.EndPoint : matrix.TransformPoint(segment.EndPoint));
					LineSegment2D lineSegment = new LineSegment2D(new IdaComPoint2D(endPoint.Z, endPoint.Y));
					polyLine2D.Segments.Add(lineSegment);
					continue;
				}
				if (segment is IArcSegment3D)
				{
					IArcSegment3D arcSegment = segment as IArcSegment3D;
					IPoint3D endPoint = null;
					endPoint = ((matrix == null) ? arcSegment.EndPoint : matrix.TransformPoint(arcSegment.EndPoint));
					IdaComPoint2D end2D = new IdaComPoint2D(endPoint.Z, endPoint.Y);
					IPoint3D midPoint = null;
					midPoint = ((matrix == null) ? arcSegment.MidPoint : matrix.TransformPoint(arcSegment.MidPoint));
					IdaComPoint2D mid2D = new IdaComPoint2D(midPoint.Z, midPoint.Y);
					CircularArcSegment2D item = new CircularArcSegment2D(end2D, mid2D);
					polyLine2D.Segments.Add(item);
					continue;
				}
				throw new ArgumentException();
			}
			return polyLine2D;
		}

		public static IPolyLine2D ConvertRebarPolyLine3DToPolyLine2D_YZ(IRebarPolyLine3D source)
		{
			if (source == null)
			{
				return null;
			}
			IEnumerable<IRebarSegment3DBase> segments = source.Segments();
			if (segments.Count() <= 0)
			{
				return null;
			}
			PolyLine2D polyLine2D = new PolyLine2D();
			IPoint3D startPoint = source.StartPoint;
			polyLine2D.StartPoint = new IdaComPoint2D(startPoint.Y, startPoint.Z);
			foreach (IRebarSegment3DBase segment in segments)
			{
				if (segment is IRebarSegment3DLine)
				{
					IPoint3D endPoint = segment.EndPoint;
					LineSegment2D lineSegment = new LineSegment2D(new IdaComPoint2D(endPoint.Y, endPoint.Z));
					polyLine2D.Segments.Add(lineSegment);
					continue;
				}
				if (segment is IRebarSegment3DArc3Pts)
				{
					IRebarSegment3DArc3Pts arcSegment = segment as IRebarSegment3DArc3Pts;
					IPoint3D endPoint = arcSegment.EndPoint;
					IdaComPoint2D end2D = new IdaComPoint2D(endPoint.Y, endPoint.Z);
					IPoint3D midPoint = arcSegment.MidPoint;
					IdaComPoint2D mid2D = new IdaComPoint2D(midPoint.Y, midPoint.Z);
					CircularArcSegment2D item = new CircularArcSegment2D(end2D, mid2D);
					polyLine2D.Segments.Add(item);
					continue;
				}
				throw new ArgumentException();
			}
			return polyLine2D;
		}

		public static IPolyLine2D ConvertRebarPolyLine3DToPolyLine2D_ZY(IRebarPolyLine3D source)
		{
			if (source == null)
			{
				return null;
			}
			IEnumerable<IRebarSegment3DBase> segments = source.Segments();
			if (segments.Count() <= 0)
			{
				return null;
			}
			PolyLine2D polyLine2D = new PolyLine2D();
			IPoint3D startPoint = source.StartPoint;
			polyLine2D.StartPoint = new IdaComPoint2D(startPoint.Z, startPoint.Y);
			foreach (IRebarSegment3DBase segment in segments)
			{
				if (segment is IRebarSegment3DLine)
				{
					IPoint3D endPoint = segment.EndPoint;
					LineSegment2D lineSegment = new LineSegment2D(new IdaComPoint2D(endPoint.Z, endPoint.Y));
					polyLine2D.Segments.Add(lineSegment);
					continue;
				}
				if (segment is IRebarSegment3DArc3Pts)
				{
					IRebarSegment3DArc3Pts arcSegment = segment as IRebarSegment3DArc3Pts;
					IPoint3D endPoint = arcSegment.EndPoint;
					IdaComPoint2D end2D = new IdaComPoint2D(endPoint.Z, endPoint.Y);
					IPoint3D midPoint = arcSegment.MidPoint;
					IdaComPoint2D mid2D = new IdaComPoint2D(midPoint.Z, midPoint.Y);
					CircularArcSegment2D item = new CircularArcSegment2D(end2D, mid2D);
					polyLine2D.Segments.Add(item);
					continue;
				}
				throw new ArgumentException();
			}
			return polyLine2D;
		}
	}
}

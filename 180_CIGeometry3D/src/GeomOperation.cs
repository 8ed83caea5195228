using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using Media3D = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>
	/// Operations on the 3D geometry: points and vectors, segments, polylines and regions.
	/// Positions along a segment or a polyline are relative to its length (0 at the start, 1 at the end).
	/// </summary>
	public static class GeomOperation
	{
		/// <summary>
		/// Two points nearer than this are the same point.
		/// </summary>
		public const double Tolerance = 1e-9;

		public static double Distance(this IPoint3D a, IPoint3D b)
		{
			double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
			return System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		/// <summary>
		/// The vector from the point b to the point a.
		/// </summary>
		public static Vector3D Subtract(this IPoint3D a, IPoint3D b)
		{
			return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static IPoint3D Add(IPoint3D point, Vector3D vector)
		{
			return new Point3D(point.X + vector.DirectionX, point.Y + vector.DirectionY, point.Z + vector.DirectionZ);
		}

		public static Vector3D Multiply(Vector3D vector, double factor)
		{
			return vector * factor;
		}

		/// <summary>
		/// The point at the parameter t of the line from a (t = 0) to b (t = 1).
		/// </summary>
		public static IPoint3D GetLinearPoint(IPoint3D a, IPoint3D b, double t)
		{
			return new Point3D(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
		}

		public static bool IsEqual(double a, double b, double tolerance = Tolerance)
		{
			return System.Math.Abs(a - b) <= tolerance;
		}

		/// <summary>
		/// True where the segments are of one type and their start, end (and an arc's
		/// intermediate) points coincide within the tolerance.
		/// </summary>
		public static bool IsEqual(ISegment3D a, ISegment3D b, double tolerance = Tolerance)
		{
			if (a.SegmentType != b.SegmentType || Distance(a.StartPoint, b.StartPoint) > tolerance || Distance(a.EndPoint, b.EndPoint) > tolerance)
			{
				return false;
			}

			return !(a is IArcSegment3D arcA && b is IArcSegment3D arcB) || Distance(arcA.IntermedPoint, arcB.IntermedPoint) <= tolerance;
		}

		/// <summary>
		/// A hash of the segment's type and end points rounded to a micrometre, so that segments
		/// equal by <see cref="IsEqual(ISegment3D, ISegment3D, double)"/> hash alike.
		/// </summary>
		public static int GetSegmentHash(ISegment3D segment)
		{
			int hash = (int)segment.SegmentType;
			foreach (IPoint3D point in new[] { segment.StartPoint, segment.EndPoint })
			{
				hash = (hash * 397) ^ (System.Math.Round(point.X, 6) + 0.0).GetHashCode();
				hash = (hash * 397) ^ (System.Math.Round(point.Y, 6) + 0.0).GetHashCode();
				hash = (hash * 397) ^ (System.Math.Round(point.Z, 6) + 0.0).GetHashCode();
			}

			return hash;
		}

		public static bool IsZero(double value, double tolerance = Tolerance)
		{
			return System.Math.Abs(value) <= tolerance;
		}

		public static bool IsZeroVector(Vector3D vector, double tolerance = Tolerance)
		{
			return vector.Magnitude <= tolerance;
		}

		/// <summary>
		/// The angle between two vectors, in radians from 0 to pi.
		/// </summary>
		public static double GetAngle(Vector3D a, Vector3D b)
		{
			double lengths = a.Magnitude * b.Magnitude;
			if (lengths == 0.0)
			{
				return 0.0;
			}

			double cos = Vector3D.DotProduct(a, b) / lengths;
			return System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, cos)));
		}

		/// <summary>
		/// True where the two vectors lie on one line (the same or the opposite direction).
		/// </summary>
		public static bool IsCollinear(Vector3D a, Vector3D b, double epsilon = Tolerance)
		{
			return Vector3D.CrossProduct(a.GetNormalized(), b.GetNormalized()).Magnitude <= epsilon;
		}

		public static bool IsParallel(Vector3D a, Vector3D b, double epsilon = Tolerance)
		{
			return IsCollinear(a, b, epsilon);
		}

		/// <summary>
		/// The vector turned by the angle (radians, right hand) around the axis (Rodrigues' formula).
		/// </summary>
		public static Vector3D Rotate(Vector3D vector, Vector3D axis, double angle)
		{
			Vector3D k = axis.GetNormalized();
			double cos = System.Math.Cos(angle), sin = System.Math.Sin(angle);
			return (vector * cos) + (Vector3D.CrossProduct(k, vector) * sin) + (k * (Vector3D.DotProduct(k, vector) * (1.0 - cos)));
		}

		public static void Move(this IPoint3D point, ref Vector3D vector)
		{
			point.X += vector.DirectionX;
			point.Y += vector.DirectionY;
			point.Z += vector.DirectionZ;
		}

		/// <summary>
		/// Moves the point by a WPF vector, as by the suite's own vector.
		/// </summary>
		public static void Move(this IPoint3D point, ref Media3D.Vector3D vector)
		{
			Vector3D move = new Vector3D(vector.X, vector.Y, vector.Z);
			Move(point, ref move);
		}

		extension(IPoint3D)
		{
			/// <summary>The vector from the second point to the first (end - start).</summary>
			public static Vector3D operator -(IPoint3D end, IPoint3D start) => Subtract(end, start);
		}

		/// <summary>
		/// Moves every point of the polyline by the vector; a point shared by two segments moves once.
		/// </summary>
		public static void Move(IPolyLine3D polyline, Vector3D vector)
		{
			foreach (IPoint3D point in DistinctPoints(polyline))
			{
				Move(point, ref vector);
			}
		}

		public static void Move(IRegion3D region, Vector3D vector)
		{
			Move(region.Outline, vector);
			foreach (IPolyLine3D opening in region.Openings)
			{
				Move(opening, vector);
			}
		}

		public static IPoint3D TransformToGCS(IMatrix44 lcs, IPoint3D point) => lcs.TransformToGCS(point);

		public static IPoint3D TransformToLCS(IMatrix44 lcs, IPoint3D point) => lcs.TransformToLCS(point);

		public static IPolyLine3D TransformToGCS(IMatrix44 lcs, IPolyLine3D polyline) => lcs.TransformToGCS(polyline);

		public static IPolyLine3D TransformToLCS(IMatrix44 lcs, IPolyLine3D polyline) => lcs.TransformToLCS(polyline);

		/// <summary>
		/// Moves the segment itself from the LCS to the GCS. With modifyPoints its own point objects
		/// take the new coordinates (so a point it shares moves too); else it gets new points.
		/// </summary>
		public static void TransformToGCS(IMatrix44 lcs, ISegment3D segment, bool modifyPoints) => MovePoints(segment, lcs.TransformToGCS, modifyPoints);

		/// <summary>
		/// Moves the segment itself from the GCS to the LCS, as <see cref="TransformToGCS(IMatrix44, ISegment3D, bool)"/>.
		/// </summary>
		public static void TransformToLCS(IMatrix44 lcs, ISegment3D segment, bool modifyPoints) => MovePoints(segment, lcs.TransformToLCS, modifyPoints);

		private static void MovePoints(ISegment3D segment, Func<IPoint3D, IPoint3D> map, bool modifyPoints)
		{
			IPoint3D Move(IPoint3D point)
			{
				IPoint3D moved = map(point);
				if (!modifyPoints)
				{
					return moved;
				}
				point.X = moved.X;
				point.Y = moved.Y;
				point.Z = moved.Z;
				return point;
			}
			segment.StartPoint = Move(segment.StartPoint);
			if (segment is IArcSegment3D arc)
			{
				arc.IntermedPoint = Move(arc.IntermedPoint);
			}
			segment.EndPoint = Move(segment.EndPoint);
		}

		public static IRegion3D TransformToGCS(IMatrix44 lcs, IRegion3D region) => lcs.TransformToGCS(region);

		public static IRegion3D TransformToLCS(IMatrix44 lcs, IRegion3D region) => lcs.TransformToLCS(region);

		public static Media3D.Point3D ToMediaPoint(this IPoint3D point) => new Media3D.Point3D(point.X, point.Y, point.Z);

		public static Media3D.Point3D ToPoint3D(this IPoint3D point) => point.ToMediaPoint();

		/// <summary>
		/// The point of the GCS in the coordinate system lcs.
		/// </summary>
		public static Media3D.Point3D TransformToLocal(this IMatrix44 lcs, Media3D.Point3D pointInGcs) => lcs.TransformToLocal(pointInGcs.ToIndoPoint3D()).ToMediaPoint();

		/// <summary>
		/// The point of the coordinate system lcs in the GCS.
		/// </summary>
		public static Media3D.Point3D TransformToGlobal(this IMatrix44 lcs, Media3D.Point3D pointInLcs) => lcs.TransformToGlobal(pointInLcs.ToIndoPoint3D()).ToMediaPoint();

		/// <summary>
		/// The vector from the point b to the point a.
		/// </summary>
		public static Media3D.Vector3D Subtract(this Media3D.Point3D a, IPoint3D b) => new Media3D.Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

		public static Media3D.Vector3D ToMediaVector(this Vector3D vector) => new Media3D.Vector3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);

		public static IPoint3D ToIndoPoint3D(this Media3D.Point3D point) => new Point3D(point.X, point.Y, point.Z);

		/// <summary>The point itself, for callers that hold it as a point of either kind.</summary>
		public static IPoint3D ToIndoPoint3D(this IPoint3D point) => point;

		public static Vector3D ToIndoVector3D(this Media3D.Vector3D vector) => new Vector3D(vector.X, vector.Y, vector.Z);

		/// <summary>
		/// The 3D point of the plane z = 0 for a 2D point.
		/// </summary>
		public static Media3D.Point3D To3D_XY(System.Windows.Point point) => new Media3D.Point3D(point.X, point.Y, 0.0);

		public static IPoint3D Clone(this IPoint3D point)
		{
			return new Point3D(point) { Id = point.Id };
		}

		public static double GetLength(this ISegment3D segment)
		{
			if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
			{
				return a.Radius * a.Sweep;
			}

			return Distance(segment.StartPoint, segment.EndPoint);
		}

		public static double Length(this ISegment3D segment) => GetLength(segment);

		public static double Length(this IPolyLine3D polyline) => GetLength(polyline);

		public static double GetLength(this IPolyLine3D polyline)
		{
			return polyline.Segments.Sum(s => GetLength(s));
		}

		/// <summary>
		/// The point at the relative position of the segment's length.
		/// </summary>
		public static bool GetPointOnSegment(ISegment3D segment, double relativePosition, ref IPoint3D point)
		{
			if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
			{
				point = a.PointAt(relativePosition);
				return true;
			}

			point = GetLinearPoint(segment.StartPoint, segment.EndPoint, relativePosition);
			return true;
		}

		/// <summary>
		/// The unit tangent of the segment at the relative position, in the direction of the segment;
		/// the point gets the position's point.
		/// </summary>
		public static Vector3D GetTangentOnSegment(ISegment3D segment, ref IPoint3D point, double relativePosition)
		{
			GetPointOnSegment(segment, relativePosition, ref point);
			if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
			{
				return a.TangentAt(relativePosition);
			}

			return Chord(segment).Normalize;
		}

		/// <summary>
		/// The chord vector of the segment, from its start to its end point, as a WPF vector (as its callers take it).
		/// </summary>
		public static Media3D.Vector3D GetDirection(this ISegment3D segment)
		{
			return Chord(segment).ToMediaVector();
		}

		private static Vector3D Chord(ISegment3D segment)
		{
			return Subtract(segment.EndPoint, segment.StartPoint);
		}

		/// <summary>
		/// The segment, run from its end to its start.
		/// </summary>
		public static ISegment3D Reverse(ISegment3D segment)
		{
			if (segment is IArcSegment3D arc)
			{
				return new ArcSegment3D(arc.EndPoint, arc.IntermedPoint, arc.StartPoint);
			}

			return new LineSegment3D(segment.EndPoint, segment.StartPoint);
		}

		/// <summary>
		/// The segment of the polyline where the relative position of the polyline's length falls,
		/// with the relative position on that segment and its index.
		/// </summary>
		public static ISegment3D GetSegmentAtPosition(IPolyLine3D polyline, double relativePosition, out double segmentPosition, out int segmentIndex)
		{
			segmentPosition = 0.0;
			segmentIndex = -1;
			if (polyline == null || polyline.Count == 0)
			{
				return null;
			}

			double total = GetLength(polyline);
			double distance = relativePosition * total;
			double walked = 0.0;
			for (int i = 0; i < polyline.Count; i++)
			{
				double length = GetLength(polyline[i]);
				if (distance <= walked + length || i == polyline.Count - 1)
				{
					segmentIndex = i;
					segmentPosition = length > 0.0 ? System.Math.Max(0.0, System.Math.Min(1.0, (distance - walked) / length)) : 0.0;
					return polyline[i];
				}

				walked += length;
			}

			return null;
		}

		/// <summary>
		/// The point at the relative position of the polyline's length.
		/// </summary>
		public static IPoint3D GetPointOnPolyLine(IPolyLine3D polyline, double relativePosition)
		{
			ISegment3D segment = GetSegmentAtPosition(polyline, relativePosition, out double position, out int _);
			if (segment == null)
			{
				return null;
			}

			IPoint3D point = null;
			GetPointOnSegment(segment, position, ref point);
			return point;
		}

		public static bool GetTangent(IPolyLine3D polyline, double relativePosition, ref Vector3D tangent)
		{
			ISegment3D segment = GetSegmentAtPosition(polyline, relativePosition, out double position, out int _);
			if (segment == null)
			{
				return false;
			}

			IPoint3D point = null;
			tangent = GetTangentOnSegment(segment, ref point, position);
			return true;
		}

		/// <summary>
		/// The local system of the segment at the relative position: x along the tangent, y
		/// horizontal (perpendicular to the global z and x) and z = x cross y; a vertical x takes
		/// the global y as y.
		/// </summary>
		public static IMatrix44 GetTransformation(ISegment3D segment, double relativePosition)
		{
			IPoint3D point = null;
			Vector3D x = GetTangentOnSegment(segment, ref point, relativePosition);
			return BuildLcs(point, x);
		}

		/// <summary>
		/// The segment's local x axis at its start (along it); a segment of no length gives the
		/// zero vector.
		/// </summary>
		public static Vector3D GetVectorX(ISegment3D segment)
		{
			if (Chord(segment).Magnitude < 1e-10)
			{
				return new Vector3D(0.0, 0.0, 0.0);
			}

			return GetTransformation(segment, 0.0).AxisX;
		}

		/// <summary>
		/// The segment's local y axis at its start (as in <see cref="GetTransformation"/>); a
		/// segment of no length gives the zero vector.
		/// </summary>
		public static Vector3D GetVectorY(ISegment3D segment)
		{
			if (Chord(segment).Magnitude < 1e-10)
			{
				return new Vector3D(0.0, 0.0, 0.0);
			}

			return GetTransformation(segment, 0.0).AxisY;
		}

		/// <summary>
		/// The local coordinate system at the relative position of the polyline's length; null where
		/// the polyline has no segment (a member without geometry: its callers then keep the global axes).
		/// </summary>
		public static Matrix44 GetLCSMatrix(IPolyLine3D polyline, double relativePosition)
		{
			ISegment3D segment = GetSegmentAtPosition(polyline, relativePosition, out double position, out int _);
			return segment == null ? null : (Matrix44)GetTransformation(segment, position);
		}

		private static Matrix44 BuildLcs(IPoint3D origin, Vector3D axisX)
		{
			Vector3D x = axisX.GetNormalized();
			Vector3D y = Vector3D.CrossProduct(new Vector3D(0.0, 0.0, 1.0), x);
			if (y.Magnitude < 1e-10)
			{
				y = new Vector3D(0.0, 1.0, 0.0);
			}

			y = y.Normalize;
			Vector3D z = Vector3D.CrossProduct(x, y).Normalize;
			return new Matrix44(origin, x, y, z);
		}

		/// <summary>
		/// The relative position of the point on the polyline's length, where the point lies on it
		/// within the tolerance eps (the name 125's restraint line handler passes it by).
		/// </summary>
		public static bool GetRelativePosition(IPolyLine3D polyline, IPoint3D point, ref double relativePosition, double eps)
		{
			double total = GetLength(polyline);
			double walked = 0.0;
			foreach (ISegment3D segment in polyline.Segments)
			{
				double length = GetLength(segment);
				double param = 0.0;
				if (IsPointOnSegment(segment, point, ref param, eps))
				{
					relativePosition = total > 0.0 ? (walked + param * length) / total : 0.0;
					return true;
				}

				walked += length;
			}

			return false;
		}

		/// <summary>
		/// The foot of the perpendicular from the point to the line of a straight segment, as its
		/// position along the segment (0 at the start, 1 at the end); false for a segment of no length.
		/// </summary>
		public static bool GetPerpendicuralPoint(ISegment3D segment, IPoint3D point, ref double param)
		{
			Vector3D d = Chord(segment);
			double lengthSquared = Vector3D.DotProduct(d, d);
			if (lengthSquared == 0.0)
			{
				return false;
			}

			param = Vector3D.DotProduct(Subtract(point, segment.StartPoint), d) / lengthSquared;
			return true;
		}

		/// <summary>
		/// The segments of the region's outline and of its openings.
		/// </summary>
		public static IEnumerable<ISegment3D> GetAllSegments(IRegion3D region)
		{
			return region.Outline.Segments.Concat(region.Openings.SelectMany(o => o.Segments));
		}

		/// <summary>
		/// True where the point lies on the segment within the tolerance; param gets its relative
		/// position on the segment's length.
		/// </summary>
		public static bool IsPointOnSegment(ISegment3D segment, IPoint3D point, ref double param, double tolerance = Tolerance)
		{
			if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
			{
				return a.TryGetPosition(point, tolerance, out param);
			}

			Vector3D d = Chord(segment);
			double lengthSquared = Vector3D.DotProduct(d, d);
			if (lengthSquared == 0.0)
			{
				param = 0.0;
				return Distance(segment.StartPoint, point) <= tolerance;
			}

			double t = Vector3D.DotProduct(Subtract(point, segment.StartPoint), d) / lengthSquared;
			IPoint3D foot = GetLinearPoint(segment.StartPoint, segment.EndPoint, t);
			double tolT = tolerance / System.Math.Sqrt(lengthSquared);
			if (t < -tolT || t > 1.0 + tolT || Distance(foot, point) > tolerance)
			{
				return false;
			}

			param = System.Math.Max(0.0, System.Math.Min(1.0, t));
			return true;
		}

		/// <summary>
		/// The parameters of the nearest points of the two lines that the segments lie on (t1 on the
		/// first, t2 on the second, 0 at the start and 1 at the end); false for parallel lines.
		/// </summary>
		public static bool GetIntersectionOfLines(ISegment3D segment1, ISegment3D segment2, ref double t1, ref double t2, ref bool isParallel, double epsilon = Tolerance)
		{
			Vector3D d1 = Chord(segment1), d2 = Chord(segment2), r = Subtract(segment1.StartPoint, segment2.StartPoint);
			double a = Vector3D.DotProduct(d1, d1), b = Vector3D.DotProduct(d1, d2), c = Vector3D.DotProduct(d2, d2);
			double d = Vector3D.DotProduct(d1, r), e = Vector3D.DotProduct(d2, r);
			double denominator = a * c - b * b;
			isParallel = denominator <= epsilon * epsilon * a * c;
			if (isParallel)
			{
				return false;
			}

			t1 = (b * e - c * d) / denominator;
			t2 = (a * e - b * d) / denominator;
			return true;
		}

		/// <summary>
		/// The crossing point of two straight segments, where they cross within the tolerance.
		/// </summary>
		public static bool IntersectSegment(ISegment3D segment1, ISegment3D segment2, ref IPoint3D intersection, double tolerance = Tolerance)
		{
			double t1 = 0.0, t2 = 0.0;
			bool parallel = false;
			if (!GetIntersectionOfLines(segment1, segment2, ref t1, ref t2, ref parallel))
			{
				return false;
			}

			IPoint3D p1 = GetLinearPoint(segment1.StartPoint, segment1.EndPoint, t1);
			IPoint3D p2 = GetLinearPoint(segment2.StartPoint, segment2.EndPoint, t2);
			double tol1 = tolerance / System.Math.Max(GetLength(segment1), Tolerance), tol2 = tolerance / System.Math.Max(GetLength(segment2), Tolerance);
			if (Distance(p1, p2) > tolerance || t1 < -tol1 || t1 > 1.0 + tol1 || t2 < -tol2 || t2 > 1.0 + tol2)
			{
				return false;
			}

			intersection = p1;
			return true;
		}

		/// <summary>
		/// The points of the polyline in order: each segment's start, an arc's inner points at equal
		/// steps that turn by the deviation (degrees) at most, and the last end point where
		/// includeLast is set. The callers give the same deviation as 15, 15.0 or 15d.
		/// </summary>
		public static void ConvertPolylineToPointList(IPolyLine3D polyline, IList<IPoint3D> points, bool includeLast, double deviation)
		{
			double step = deviation > 0.0 ? deviation * System.Math.PI / 180.0 : System.Math.PI / 8.0;
			foreach (ISegment3D segment in polyline.Segments)
			{
				points.Add(segment.StartPoint);
				if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
				{
					int divisions = System.Math.Max(1, (int)System.Math.Ceiling((System.Math.Abs(a.Sweep) / step) - 1e-9));
					for (int i = 1; i < divisions; i++)
					{
						points.Add(a.PointAt((double)i / divisions));
					}
				}
			}

			if (includeLast && polyline.Count > 0)
			{
				points.Add(polyline[polyline.Count - 1].EndPoint);
			}
		}

		/// <summary>
		/// Where the line through the first segment crosses the second segment, within its ends.
		/// </summary>
		public static bool IntersectLineAndSegment(ISegment3D line, ISegment3D segment, ref IPoint3D intersection, double tolerance = Tolerance)
		{
			double t1 = 0.0, t2 = 0.0;
			bool parallel = false;
			if (!GetIntersectionOfLines(line, segment, ref t1, ref t2, ref parallel) || t2 < -tolerance || t2 > 1.0 + tolerance)
			{
				return false;
			}

			IPoint3D onLine = GetLinearPoint(line.StartPoint, line.EndPoint, t1);
			IPoint3D onSegment = GetLinearPoint(segment.StartPoint, segment.EndPoint, t2);
			if (Distance(onLine, onSegment) > tolerance)
			{
				return false;
			}

			intersection = onSegment;
			return true;
		}

		public static IList<IPoint3D> GetPolylinePoints(IPolyLine3D polyline)
		{
			var points = new List<IPoint3D>();
			foreach (ISegment3D segment in polyline.Segments)
			{
				points.Add(segment.StartPoint);
			}

			if (polyline.Count > 0)
			{
				points.Add(polyline[polyline.Count - 1].EndPoint);
			}

			return points;
		}

		/// <summary>
		/// The polyline of straight segments through the points, closed back to the first one where asked.
		/// </summary>
		public static PolyLine3D GetPolylineFromPointList(IList<IPoint3D> points, bool closed = false)
		{
			var polyline = new PolyLine3D();
			for (int i = 1; i < points.Count; i++)
			{
				polyline.Add(new LineSegment3D(points[i - 1], points[i]));
			}

			if (closed && points.Count > 2)
			{
				polyline.Add(new LineSegment3D(points[points.Count - 1], points[0]));
			}

			return polyline;
		}

		/// <summary>
		/// The polyline with each arc replaced by the given number of straight chords.
		/// </summary>
		public static IPolyLine3D GetDividedArcSegments(IPolyLine3D polyline, int divisions)
		{
			return DivideArcs(polyline, a => divisions);
		}

		/// <summary>
		/// The polyline with each arc replaced by straight chords of 10 degrees at most (the default
		/// its callers draw by).
		/// </summary>
		public static IPolyLine3D GetDiscretizedPolyline(IPolyLine3D polyline)
		{
			return DivideArcs(polyline, a => System.Math.Max(1, (int)System.Math.Ceiling((a.Sweep / (System.Math.PI / 18.0)) - 1e-9)));
		}

		private static IPolyLine3D DivideArcs(IPolyLine3D polyline, Func<Arc, int> getDivisions)
		{
			var result = new PolyLine3D();
			foreach (ISegment3D segment in polyline.Segments)
			{
				if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
				{
					int divisions = getDivisions(a);
					IPoint3D previous = segment.StartPoint;
					for (int i = 1; i <= divisions; i++)
					{
						IPoint3D next = i == divisions ? segment.EndPoint : a.PointAt((double)i / divisions);
						result.Add(new LineSegment3D(previous, next));
						previous = next;
					}
				}
				else
				{
					result.Add(segment);
				}
			}

			return result;
		}

		/// <summary>
		/// A copy of the polyline with its own points; segments that share a point go on sharing its copy.
		/// </summary>
		public static IPolyLine3D Clone(IPolyLine3D polyline)
		{
			var copies = new Dictionary<IPoint3D, IPoint3D>();
			IPoint3D Copy(IPoint3D p)
			{
				if (p == null)
				{
					return null;
				}

				if (!copies.TryGetValue(p, out IPoint3D copy))
				{
					copy = new Point3D(p) { Id = p.Id };
					copies.Add(p, copy);
				}

				return copy;
			}

			return new PolyLine3D(polyline.Segments.Select(s => MapPoints(s, Copy)));
		}

		/// <summary>
		/// The area of the plane closed polyline, its arcs taken as straight chords.
		/// </summary>
		public static double GetArea(IPolyLine3D polyline)
		{
			IList<IPoint3D> points = GetPolylinePoints(polyline);
			var normal = new Vector3D();
			for (int i = 0; i < points.Count - 1; i++)
			{
				IPoint3D a = points[i], b = points[i + 1];
				normal.DirectionX += (a.Y - b.Y) * (a.Z + b.Z);
				normal.DirectionY += (a.Z - b.Z) * (a.X + b.X);
				normal.DirectionZ += (a.X - b.X) * (a.Y + b.Y);
			}

			return normal.Magnitude / 2.0;
		}

		/// <summary>
		/// The area of the plane closed polyline with each arc divided into short chords.
		/// </summary>
		public static double GetAreaDiscretized(this IPolyLine3D polyline)
		{
			return GetArea(GetDividedArcSegments(polyline, 36));
		}

		/// <summary>
		/// The polyline in the x-y plane of the local system: the local x and y of its points.
		/// </summary>
		public static IPolyLine2D ConvertTo2D(IMatrix44 lcs, IPolyLine3D polyline)
		{
			return ConvertTo2D(lcs.TransformToLCS(polyline));
		}

		/// <summary>
		/// The polyline projected to the global x-y plane.
		/// </summary>
		public static IPolyLine2D ConvertTo2D(IPolyLine3D polyline)
		{
			var result = new PolyLine2D(polyline.Count);
			if (polyline.Count > 0)
			{
				result.StartPoint = new System.Windows.Point(polyline[0].StartPoint.X, polyline[0].StartPoint.Y);
			}

			foreach (ISegment3D segment in polyline.Segments)
			{
				var end = new System.Windows.Point(segment.EndPoint.X, segment.EndPoint.Y);
				result.Segments.Add(segment is IArcSegment3D arc
					? new CircularArcSegment2D(end, new System.Windows.Point(arc.IntermedPoint.X, arc.IntermedPoint.Y))
					: new LineSegment2D(end));
			}

			return result;
		}

		/// <summary>
		/// The 2D polyline in the plane z of the global system.
		/// </summary>
		public static IPolyLine3D ConvertTo3D(IPolyLine2D polyline, double z = 0.0)
		{
			var result = new PolyLine3D();
			IPoint3D previous = new Point3D(polyline.StartPoint.X, polyline.StartPoint.Y, z);
			foreach (ISegment2D segment in polyline.Segments)
			{
				IPoint3D end = new Point3D(segment.EndPoint.X, segment.EndPoint.Y, z);
				result.Add(segment is CircularArcSegment2D arc
					? new ArcSegment3D(previous, new Point3D(arc.Point.X, arc.Point.Y, z), end)
					: new LineSegment3D(previous, end));
				previous = end;
			}

			return result;
		}

		/// <summary>
		/// The lowest and the highest corner of the box that holds the polyline's points (an arc
		/// by its points at 15 degree steps). Both stay as given for an empty polyline.
		/// </summary>
		public static void GetBoundingPoints(IPolyLine3D polyline, ref IPoint3D minPoint, ref IPoint3D maxPoint)
		{
			GetBoundingPoints(new List<IPolyLine3D> { polyline }, ref minPoint, ref maxPoint);
		}

		/// <summary>
		/// The lowest and the highest corner of the box that holds the points of all the polylines.
		/// </summary>
		public static void GetBoundingPoints(IList<IPolyLine3D> polylines, ref IPoint3D minPoint, ref IPoint3D maxPoint)
		{
			var points = new List<IPoint3D>();
			foreach (IPolyLine3D polyline in polylines ?? new List<IPolyLine3D>())
			{
				if (polyline != null)
				{
					ConvertPolylineToPointList(polyline, points, true, 15.0);
				}
			}

			if (points.Count == 0)
			{
				return;
			}

			minPoint = new Point3D(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));
			maxPoint = new Point3D(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
		}

		public static IRegion3D ConvertTo3D(IRegion2D region)
		{
			return new Region3D(ConvertTo3D(region.Outline), region.Openings.Select(o => ConvertTo3D(o)));
		}

		public static Media3D.Point3D GetMidPoint(ref Media3D.Point3D a, ref Media3D.Point3D b)
		{
			return new Media3D.Point3D((a.X + b.X) / 2.0, (a.Y + b.Y) / 2.0, (a.Z + b.Z) / 2.0);
		}

		/// <summary>
		/// The segment with its points mapped by the function.
		/// </summary>
		internal static ISegment3D MapPoints(ISegment3D segment, Func<IPoint3D, IPoint3D> map)
		{
			if (segment is IArcSegment3D arc)
			{
				return new ArcSegment3D(map(arc.StartPoint), map(arc.IntermedPoint), map(arc.EndPoint));
			}

			return new LineSegment3D(map(segment.StartPoint), map(segment.EndPoint));
		}

		/// <summary>
		/// Moves the point by the vector. A point on a line stays on its line: it goes to the line's
		/// point nearest to where the vector takes it.
		/// </summary>
		public static void Move(this IPoint3D point, Vector3D vector)
		{
			if (point is IPointOnLine pointOnLine && pointOnLine.PolyLine != null && pointOnLine.PolyLine.Count > 0)
			{
				IPoint3D target = Add(point, vector);
				SetRelativePositionFromStart(pointOnLine, GetNearestRelativePosition(pointOnLine.PolyLine, target));
				return;
			}

			Move(point, ref vector);
		}

		/// <summary>
		/// The polyline's point nearest to the point.
		/// </summary>
		public static IPoint3D GetNearestPoint(IPolyLine3D polyline, IPoint3D point)
		{
			if (polyline == null || polyline.Count == 0 || point == null)
			{
				return null;
			}

			return GetPointOnPolyLine(polyline, GetNearestRelativePosition(polyline, point));
		}

		/// <summary>
		/// GetRelativePosition within the distance tolerance of this class.
		/// </summary>
		public static bool GetRelativePosition(IPolyLine3D polyline, IPoint3D point, out double relativePosition)
		{
			relativePosition = 0.0;
			return GetRelativePosition(polyline, point, ref relativePosition, Tolerance);
		}

		/// <summary>
		/// Adds the points where the two polylines cross each other (arcs are taken as fine chords).
		/// </summary>
		public static void Intersect(IPolyLine3D polyline1, IPolyLine3D polyline2, List<IPoint3D> intersections)
		{
			if (polyline1 == null || polyline2 == null || intersections == null)
			{
				return;
			}

			foreach (ISegment3D segment1 in polyline1.Segments)
			{
				foreach (ISegment3D segment2 in polyline2.Segments)
				{
					foreach (IPoint3D point in IntersectSegment(segment1, segment2))
					{
						if (!intersections.Exists(p => Distance(p, point) <= Tolerance))
						{
							intersections.Add(point);
						}
					}
				}
			}
		}

		/// <summary>
		/// The points where the two segments cross (arcs are taken as fine chords); empty where they
		/// do not.
		/// </summary>
		public static List<IPoint3D> IntersectSegment(ISegment3D segment1, ISegment3D segment2)
		{
			var result = new List<IPoint3D>();
			foreach (ISegment3D chord1 in ToChords(segment1))
			{
				foreach (ISegment3D chord2 in ToChords(segment2))
				{
					IPoint3D point = null;
					if (IntersectSegment(chord1, chord2, ref point) && !result.Exists(p => Distance(p, point) <= Tolerance))
					{
						result.Add(point);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// The polyline's nodes: each segment's start, an arc's intermediate point, and the end of an
		/// open polyline.
		/// </summary>
		public static void ConvertPolylineToPointList(IPolyLine3D polyline, IList<IPoint3D> points)
		{
			foreach (ISegment3D segment in polyline.Segments)
			{
				points.Add(segment.StartPoint);
				if (segment is IArcSegment3D arc && arc.IntermedPoint != null)
				{
					points.Add(arc.IntermedPoint);
				}
			}

			if (polyline.Count > 0 && !polyline.IsClosed)
			{
				points.Add(polyline[polyline.Count - 1].EndPoint);
			}
		}

		/// <summary>
		/// Adds the points at every interval (relative to the polyline's length) along the polyline,
		/// its start and end too where includeEnds is set. An interval of 0.5 without the ends gives
		/// the midpoint.
		/// </summary>
		public static void PointsAtInterval(IPolyLine3D polyline, double interval, List<IPoint3D> points, bool includeEnds)
		{
			if (polyline == null || polyline.Count == 0 || interval <= 0.0 || interval > 1.0)
			{
				return;
			}

			int steps = (int)System.Math.Round(1.0 / interval);
			for (int i = includeEnds ? 0 : 1; i <= (includeEnds ? steps : steps - 1); i++)
			{
				points.Add(GetPointOnPolyLine(polyline, System.Math.Min(1.0, i * interval)));
			}
		}

		/// <summary>
		/// The centre of the arc's circle; false where its points lie on one line.
		/// </summary>
		public static bool GetCentrePoint(IArcSegment3D arc, out IPoint3D centre)
		{
			centre = null;
			if (arc == null || !Arc.TryCreate(arc, out Arc a))
			{
				return false;
			}

			centre = a.Centre;
			return true;
		}

		/// <summary>
		/// The closed rectangle in the plane of the system with the two points as opposite corners
		/// (each taken into the plane); null where they lie on one line along the plane's axes.
		/// </summary>
		public static IPolyLine3D GetRectangle(IMatrix44 plane, IPoint3D corner, IPoint3D oppositeCorner)
		{
			IPoint3D a = plane.TransformToLCS(corner), b = plane.TransformToLCS(oppositeCorner);
			if (System.Math.Abs(a.X - b.X) < Tolerance || System.Math.Abs(a.Y - b.Y) < Tolerance)
			{
				return null;
			}

			IPoint3D[] corners =
			{
				plane.TransformToGCS(new Point3D(a.X, a.Y, a.Z)),
				plane.TransformToGCS(new Point3D(b.X, a.Y, a.Z)),
				plane.TransformToGCS(new Point3D(b.X, b.Y, a.Z)),
				plane.TransformToGCS(new Point3D(a.X, b.Y, a.Z)),
			};
			var rectangle = new PolyLine3D();
			for (int i = 0; i < 4; i++)
			{
				rectangle.Add(new LineSegment3D(corners[i], corners[(i + 1) % 4]));
			}

			return rectangle;
		}

		/// <summary>
		/// True where two segments of the polyline cross or touch anywhere but at the point that
		/// joins neighbours.
		/// </summary>
		public static bool IsSelfIntersect(IPolyLine3D polyline)
		{
			int count = polyline.Count;
			bool closed = polyline.IsClosed;
			for (int i = 0; i < count; i++)
			{
				for (int j = i + 1; j < count; j++)
				{
					var shared = new List<IPoint3D>();
					if (j == i + 1)
					{
						shared.Add(polyline[i].EndPoint);
					}

					if (closed && i == 0 && j == count - 1)
					{
						shared.Add(polyline[0].StartPoint);
					}

					foreach (IPoint3D point in IntersectSegment(polyline[i], polyline[j]))
					{
						if (!shared.Exists(p => Distance(p, point) <= 1e-6))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// True where all the polyline's points lie in one plane.
		/// </summary>
		public static bool IsCoplanar(IPolyLine3D polyline)
		{
			List<IPoint3D> points = DistinctPoints(polyline).ToList();
			Vector3D normal = null;
			for (int i = 2; i < points.Count && normal == null; i++)
			{
				Vector3D n = Vector3D.CrossProduct(Subtract(points[1], points[0]), Subtract(points[i], points[0]));
				if (n.Magnitude > 1e-9)
				{
					normal = n.GetNormalized();
				}
			}

			if (normal == null)
			{
				return true;
			}

			return points.All(p => System.Math.Abs(Vector3D.DotProduct(Subtract(p, points[0]), normal)) <= 1e-6);
		}

		/// <summary>
		/// The system of the region's plane: at the outline's first point, x along its first
		/// segment, z along the outline's normal.
		/// </summary>
		public static Matrix44 GetMatrixPlane(IRegion3D region)
		{
			IPolyLine3D outline = region.Outline;
			List<IPoint3D> points = DistinctPoints(outline).ToList();
			var normal = new Vector3D();
			for (int i = 0; i < points.Count; i++)
			{
				IPoint3D p = points[i], q = points[(i + 1) % points.Count];
				normal = normal + new Vector3D((p.Y - q.Y) * (p.Z + q.Z), (p.Z - q.Z) * (p.X + q.X), (p.X - q.X) * (p.Y + q.Y));
			}

			Vector3D x = Subtract(outline[0].EndPoint, outline[0].StartPoint).GetNormalized();
			Vector3D z = normal.GetNormalized();
			Vector3D y = Vector3D.CrossProduct(z, x).GetNormalized();
			return new Matrix44(new Point3D(outline[0].StartPoint), x, y, z);
		}

		/// <summary>
		/// The point taken into the region's plane, as a point on the region; null where it falls
		/// outside the outline or into an opening.
		/// </summary>
		public static IPointOnRegion GetPointOnRegion(IMatrix44 plane, IRegion3D region, IPoint3D point)
		{
			IPoint3D local = plane.TransformToLCS(point);
			IPoint3D inPlane = plane.TransformToGCS(new Point3D(local.X, local.Y, 0.0));
			if (!IsInside(plane, region.Outline, local) || region.Openings.Any(o => IsInside(plane, o, local)))
			{
				return null;
			}

			return new PointOnRegion(region, inPlane);
		}

		/// <summary>
		/// The vector's end as a point.
		/// </summary>
		public static IPoint3D ToPoint(Vector3D vector)
		{
			return new Point3D(vector.DirectionX, vector.DirectionY, vector.DirectionZ);
		}

		/// <summary>
		/// True where the points lie nearer to each other than the tolerance.
		/// </summary>
		public static bool IsEqualWithTolerance(this IPoint3D point, IPoint3D other, double tolerance = Tolerance)
		{
			return Distance(point, other) <= tolerance;
		}

		/// <summary>
		/// The relative position along the polyline of its point nearest to the point.
		/// </summary>
		private static double GetNearestRelativePosition(IPolyLine3D polyline, IPoint3D point)
		{
			double total = GetLength(polyline), walked = 0.0, best = double.PositiveInfinity, result = 0.0;
			foreach (ISegment3D segment in polyline.Segments)
			{
				double length = GetLength(segment);
				double param = 0.0;
				IPoint3D foot;
				if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
				{
					foot = a.NearestPoint(point, out param);
				}
				else
				{
					Vector3D d = Chord(segment);
					double lengthSquared = Vector3D.DotProduct(d, d);
					param = lengthSquared > 0.0 ? System.Math.Max(0.0, System.Math.Min(1.0, Vector3D.DotProduct(Subtract(point, segment.StartPoint), d) / lengthSquared)) : 0.0;
					foot = GetLinearPoint(segment.StartPoint, segment.EndPoint, param);
				}

				double distance = Distance(foot, point);
				if (distance < best)
				{
					best = distance;
					result = total > 0.0 ? (walked + param * length) / total : 0.0;
				}

				walked += length;
			}

			return result;
		}

		/// <summary>
		/// Sets the point's position from a relative position from the line's start, in the way the
		/// point keeps its position (relative or absolute, from either end).
		/// </summary>
		private static void SetRelativePositionFromStart(IPointOnLine point, double relativeFromStart)
		{
			double relative = point.IsFromStart ? relativeFromStart : 1.0 - relativeFromStart;
			point.Position = point.IsRelative ? relative : relative * GetLength(point.PolyLine);
		}

		/// <summary>
		/// A straight segment as it is; an arc as 64 chords.
		/// </summary>
		private static IEnumerable<ISegment3D> ToChords(ISegment3D segment)
		{
			if (segment is IArcSegment3D arc && Arc.TryCreate(arc, out Arc a))
			{
				IPoint3D previous = arc.StartPoint;
				for (int i = 1; i <= 64; i++)
				{
					IPoint3D next = i == 64 ? arc.EndPoint : a.PointAt(i / 64.0);
					yield return new LineSegment3D(previous, next);
					previous = next;
				}

				yield break;
			}

			yield return segment;
		}

		/// <summary>
		/// True where the point (in the plane's system) lies inside the closed polyline.
		/// </summary>
		private static bool IsInside(IMatrix44 plane, IPolyLine3D polyline, IPoint3D local)
		{
			var points = new List<IPoint3D>();
			ConvertPolylineToPointList(polyline, points, false, 5.0);
			List<IPoint3D> locals = points.Select(p => plane.TransformToLCS(p)).ToList();
			bool inside = false;
			for (int i = 0, j = locals.Count - 1; i < locals.Count; j = i++)
			{
				if ((locals[i].Y > local.Y) != (locals[j].Y > local.Y)
					&& local.X < (locals[j].X - locals[i].X) * (local.Y - locals[i].Y) / (locals[j].Y - locals[i].Y) + locals[i].X)
				{
					inside = !inside;
				}
			}

			return inside;
		}

		private static IEnumerable<IPoint3D> DistinctPoints(IPolyLine3D polyline)
		{
			var seen = new HashSet<IPoint3D>();
			foreach (ISegment3D segment in polyline.Segments)
			{
				var points = segment is IArcSegment3D arc ? new[] { arc.StartPoint, arc.IntermedPoint, arc.EndPoint } : new[] { segment.StartPoint, segment.EndPoint };
				foreach (IPoint3D p in points)
				{
					if (p != null && seen.Add(p))
					{
						yield return p;
					}
				}
			}
		}

		/// <summary>
		/// The circle of an arc segment: its centre, radius, plane and sweep from the start to the end
		/// point through the intermediate one.
		/// </summary>
		private struct Arc
		{
			public IPoint3D Centre;
			public double Radius;
			public double Sweep;
			private Vector3D u;
			private Vector3D w;

			public static bool TryCreate(IArcSegment3D arc, out Arc result)
			{
				result = default(Arc);
				if (arc.StartPoint == null || arc.IntermedPoint == null || arc.EndPoint == null)
				{
					return false;
				}

				Vector3D a = Subtract(arc.IntermedPoint, arc.StartPoint), b = Subtract(arc.EndPoint, arc.StartPoint);
				Vector3D n = Vector3D.CrossProduct(a, b);
				double nn = Vector3D.DotProduct(n, n);
				if (nn < 1e-24)
				{
					return false;
				}

				// circumcentre: S + ((|a|^2 b - |b|^2 a) x n) / (2 |n|^2), with n = a x b
				Vector3D toCentre = Vector3D.CrossProduct((b * Vector3D.DotProduct(a, a)) - (a * Vector3D.DotProduct(b, b)), n) / (2.0 * nn);
				result.Centre = Add(arc.StartPoint, toCentre);
				result.Radius = toCentre.Magnitude;
				result.u = (-toCentre).Normalize;
				result.w = Vector3D.CrossProduct(n.GetNormalized(), result.u);
				result.Sweep = result.AngleOf(arc.EndPoint);
				return true;
			}

			private double AngleOf(IPoint3D point)
			{
				Vector3D r = Subtract(point, Centre);
				double angle = System.Math.Atan2(Vector3D.DotProduct(r, w), Vector3D.DotProduct(r, u));
				return angle < 0.0 ? angle + 2.0 * System.Math.PI : angle;
			}

			/// <summary>
			/// The arc's point nearest to the point, and its relative position on the arc.
			/// </summary>
			public IPoint3D NearestPoint(IPoint3D point, out double relativePosition)
			{
				double angle = AngleOf(point);
				if (angle <= Sweep)
				{
					relativePosition = Sweep > 0.0 ? angle / Sweep : 0.0;
				}
				else
				{
					relativePosition = (angle - Sweep) < (2.0 * System.Math.PI - angle) ? 1.0 : 0.0;
				}

				return PointAt(relativePosition);
			}

			public IPoint3D PointAt(double relativePosition)
			{
				double angle = relativePosition * Sweep;
				return Add(Centre, (u * (Radius * System.Math.Cos(angle))) + (w * (Radius * System.Math.Sin(angle))));
			}

			public Vector3D TangentAt(double relativePosition)
			{
				double angle = relativePosition * Sweep;
				return ((u * -System.Math.Sin(angle)) + (w * System.Math.Cos(angle))).Normalize;
			}

			public bool TryGetPosition(IPoint3D point, double tolerance, out double relativePosition)
			{
				relativePosition = 0.0;
				Vector3D r = Subtract(point, Centre);
				double inPlane = System.Math.Sqrt(System.Math.Pow(Vector3D.DotProduct(r, u), 2) + System.Math.Pow(Vector3D.DotProduct(r, w), 2));
				double offPlane = Vector3D.DotProduct(r, Vector3D.CrossProduct(u, w));
				if (System.Math.Abs(inPlane - Radius) > tolerance || System.Math.Abs(offPlane) > tolerance)
				{
					return false;
				}

				double angle = AngleOf(point), angleTolerance = tolerance / Radius;
				if (angle > Sweep + angleTolerance && angle < 2.0 * System.Math.PI - angleTolerance)
				{
					return false;
				}

				relativePosition = angle > Sweep + angleTolerance ? 0.0 : System.Math.Min(1.0, angle / Sweep);
				return true;
			}
		}

		/// <summary>
		/// The other names under which the callers read and write the ends of a segment.
		/// </summary>
		extension(ISegment3D segment)
		{
			public IPoint3D Start { get => segment.StartPoint; set => segment.StartPoint = value; }

			public IPoint3D End { get => segment.EndPoint; set => segment.EndPoint = value; }

			public IPoint3D PointBegin { get => segment.StartPoint; set => segment.StartPoint = value; }

			public IPoint3D PointEnd { get => segment.EndPoint; set => segment.EndPoint = value; }

			public IPoint3D P1 { get => segment.StartPoint; set => segment.StartPoint = value; }

			public IPoint3D P2 { get => segment.EndPoint; set => segment.EndPoint = value; }

			public IPoint3D GetStartPoint() => segment.StartPoint;

			public IPoint3D GetEndPoint() => segment.EndPoint;

			/// <summary>
			/// The relative position of the point's foot on the segment, and whether the foot lies
			/// on it (within the relative tolerance past its ends); where a distance tolerance is
			/// given, the point itself must lie nearer than it (arcs take the distance tolerance only).
			/// </summary>
			public bool ClosestPointTo(IPoint3D point, out double relativePosition, double distanceTolerance = double.PositiveInfinity, double relativeTolerance = Tolerance)
			{
				relativePosition = 0.0;
				if (segment is IArcSegment3D)
				{
					return IsPointOnSegment(segment, point, ref relativePosition, distanceTolerance);
				}

				Vector3D d = Chord(segment);
				double lengthSquared = Vector3D.DotProduct(d, d);
				if (lengthSquared > 0.0)
				{
					relativePosition = Vector3D.DotProduct(Subtract(point, segment.StartPoint), d) / lengthSquared;
				}

				IPoint3D foot = GetLinearPoint(segment.StartPoint, segment.EndPoint, relativePosition);
				return relativePosition >= -relativeTolerance && relativePosition <= 1.0 + relativeTolerance && Distance(foot, point) <= distanceTolerance;
			}
		}

		/// <summary>
		/// The other names of the arc's intermediate point.
		/// </summary>
		extension(IArcSegment3D arc)
		{
			public IPoint3D MidPoint { get => arc.IntermedPoint; set => arc.IntermedPoint = value; }

			public IPoint3D IntermediatePoint { get => arc.IntermedPoint; set => arc.IntermedPoint = value; }
		}

		/// <summary>
		/// The other names under which the callers read and write a point's coordinates.
		/// </summary>
		extension(IPoint3D point)
		{
			public double x { get => point.X; set => point.X = value; }

			public double y { get => point.Y; set => point.Y = value; }

			public double z { get => point.Z; set => point.Z = value; }

			public double GetX() => point.X;

			public double GetY() => point.Y;

			public double GetZ() => point.Z;

			public void SetX(double value) => point.X = value;

			public void SetY(double value) => point.Y = value;

			public void SetZ(double value) => point.Z = value;

			public double DistanceFrom(IPoint3D other) => Distance(point, other);

			/// <summary>The point moved by the vector (a new point).</summary>
			public IPoint3D Plus(Vector3D vector) => Add(point, vector);
		}

		/// <summary>
		/// The other names under which the callers read a coordinate system's axes.
		/// </summary>
		extension(IMatrix44 matrix)
		{
			public Vector3D GetSecondVector3D() => matrix.AxisY;
		}

		extension(IPolyLine3D polyline)
		{
			/// <summary>
			/// The polyline in the plane xy of the coordinate system.
			/// </summary>
			public IPolyLine2D ConvertTo2D(IMatrix44 lcs) => ConvertTo2D(lcs, polyline);
		}
			/// <summary>
		/// Whether every point of a bar lies inside the closed surface that the triangles make: a ray from the
		/// point crosses the surface an odd number of times.
		/// </summary>
		public static bool IsReinforcementInsideBeamMesh(List<IVertexesTriangleMesh> mesh, IList<IPoint3D> points)
		{
			if (mesh == null || mesh.Count == 0 || points == null || points.Count == 0)
				return false;
			// a ray slightly off the axes, so that it does not run along the edges of box-like meshes
			var direction = new Vector3D(1, 0.0001234, 0.0004321);
			foreach (var point in points)
			{
				int crossings = mesh.Count(t => RayHitsTriangle(point, direction, t, out double along) && along > Tolerance);
				if (crossings % 2 == 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Whether a segment of the bar (between two following points) passes through one of the triangles.
		/// </summary>
		public static bool IsReinforcementCrossingBeamMesh(List<IVertexesTriangleMesh> mesh, IList<IPoint3D> points)
		{
			if (mesh == null || points == null)
				return false;
			for (int i = 1; i < points.Count; i++)
			{
				var segment = Subtract(points[i], points[i - 1]);
				foreach (var triangle in mesh)
				{
					if (RayHitsTriangle(points[i - 1], segment, triangle, out double along) && along >= 0 && along <= 1)
						return true;
				}
			}
			return false;
		}

		// Moller-Trumbore: where the ray origin + along * direction meets the triangle's plane inside the triangle
		private static bool RayHitsTriangle(IPoint3D origin, Vector3D direction, IVertexesTriangleMesh triangle, out double along)
		{
			along = 0;
			var edge1 = Subtract(triangle.Point2, triangle.Point1);
			var edge2 = Subtract(triangle.Point3, triangle.Point1);
			var p = Vector3D.CrossProduct(direction, edge2);
			double det = Vector3D.DotProduct(edge1, p);
			if (System.Math.Abs(det) < 1e-12)
				return false;
			var t = Subtract(origin, triangle.Point1);
			double u = Vector3D.DotProduct(t, p) / det;
			if (u < 0 || u > 1)
				return false;
			var q = Vector3D.CrossProduct(t, edge1);
			double v = Vector3D.DotProduct(direction, q) / det;
			if (v < 0 || u + v > 1)
				return false;
			along = Vector3D.DotProduct(edge2, q) / det;
			return true;
		}
	}
}

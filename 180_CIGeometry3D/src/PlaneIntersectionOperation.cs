using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry3D
{
	/// <summary>
	/// Cuts a polyline with a plane given by its normal and a point. Arcs are taken as the
	/// chords that GeomOperation.GetDiscretizedPolyline gives.
	/// </summary>
	public class PlaneIntersectionOperation
	{
		private readonly IPolyLine3D polyline;

		public PlaneIntersectionOperation(IPolyLine3D polyline)
		{
			this.polyline = polyline;
		}

		/// <summary>
		/// Finds the first point where the polyline meets the plane. Where it does not, the
		/// intersection gets the position where the lines of the first or last segment meet the
		/// plane, out of 0..1, and false is returned.
		/// </summary>
		public bool IntersectWithPlane(Vector3D normal, IPoint3D origin, ref PlaneIntersection intersection, double tolerance)
		{
			intersection = intersection ?? new PlaneIntersection();
			intersection.PolyLine = this.polyline;
			List<ISegment3D> segments = GeomOperation.GetDiscretizedPolyline(this.polyline).Segments.ToList();
			double total = segments.Sum(s => s.GetLength());
			if (segments.Count == 0 || total <= 0.0)
			{
				return false;
			}

			double before = 0.0;
			double? firstT = null, lastT = null;
			foreach (ISegment3D segment in segments)
			{
				double length = segment.GetLength();
				double? t = GetParameter(segment, normal, origin);
				if (t.HasValue && t.Value * length >= -tolerance && (t.Value - 1.0) * length <= tolerance)
				{
					intersection.SetShift((before + (System.Math.Min(1.0, System.Math.Max(0.0, t.Value)) * length)) / total);
					return true;
				}

				firstT = firstT ?? t;
				lastT = t;
				before += length;
			}

			if (firstT.HasValue && firstT.Value < 0.0)
			{
				intersection.SetShift(firstT.Value * segments[0].GetLength() / total);
			}
			else if (lastT.HasValue)
			{
				double lastLength = segments[segments.Count - 1].GetLength();
				intersection.SetShift((total - lastLength + (lastT.Value * lastLength)) / total);
			}

			return false;
		}

		/// <summary>
		/// Adds the point where the segment meets the plane to the list; false where it does not.
		/// </summary>
		public static bool GetPlaneIntersections(ISegment3D segment, Vector3D normal, IPoint3D origin, ref List<PlaneIntersection> list, double tolerance)
		{
			list = list ?? new List<PlaneIntersection>();
			double length = segment.GetLength();
			double? t = GetParameter(segment, normal, origin);
			if (!t.HasValue || t.Value * length < -tolerance || (t.Value - 1.0) * length > tolerance)
			{
				return false;
			}

			list.Add(new PlaneIntersection { Intersection = GeomOperation.GetLinearPoint(segment.StartPoint, segment.EndPoint, t.Value), ShiftAlongMemberPct = t.Value });
			return true;
		}

		/// <summary>
		/// The parameter along the segment's chord where its line meets the plane; null where it
		/// runs parallel to the plane.
		/// </summary>
		private static double? GetParameter(ISegment3D segment, Vector3D normal, IPoint3D origin)
		{
			Vector3D direction = GeomOperation.Subtract(segment.EndPoint, segment.StartPoint);
			double denominator = Vector3D.DotProduct(normal, direction);
			if (System.Math.Abs(denominator) < 1e-12 * normal.Magnitude * direction.Magnitude || direction.Magnitude == 0.0)
			{
				return null;
			}

			return Vector3D.DotProduct(normal, GeomOperation.Subtract(origin, segment.StartPoint)) / denominator;
		}

		/// <summary>
		/// Where a plane meets a polyline: the point and its relative position along the polyline.
		/// </summary>
		public class PlaneIntersection
		{
			public IPoint3D Intersection { get; set; }

			public IPoint3D Point => Intersection;

			public double ShiftAlongMemberPct { get; set; }

			internal IPolyLine3D PolyLine { get; set; }

			/// <summary>
			/// Sets the relative position; the point moves to it where it lies on the polyline.
			/// </summary>
			public void SetShift(double shift)
			{
				ShiftAlongMemberPct = shift;
				if (PolyLine != null && shift >= 0.0 && shift <= 1.0)
				{
					Intersection = GeomOperation.GetPointOnPolyLine(PolyLine, shift);
				}
			}
		}
	}
}

using System;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;
using Xunit;

namespace Tests
{
	public class GeometryTests
	{
		private const double Eps = 1e-9;

		// A local system at (10, 0, 5) whose x runs along the global y, y along the global z and z
		// along the global x.
		private static Matrix44 TiltedLcs() => new Matrix44(new CI.Geometry3D.Point3D(10, 0, 5), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1), new Vector3D(1, 0, 0));

		// The bearing check's ellipse, a = 2 and b = 1 in steps of 90 degrees, is the rhombus
		// (2,0), (0,1), (-2,0), (0,-1) of the local plane: in the GCS its first point is
		// (10, 2, 5), its second (10, 0, 6); its area is 2ab = 4 and each side is sqrt(5) long.
		[Fact]
		public void TransformCarriesTheBearingEllipseIntoTheGlobalSystem()
		{
			IPolyLine3D ellipse = BearingCalculationHelper.GetDiscreteEllipsePolyline(TiltedLcs(), 2, 1, 90);

			Assert.Equal(4, ellipse.Count);
			Assert.True(ellipse.IsClosed);
			AssertPoint(10, 2, 5, ellipse[0].StartPoint);
			AssertPoint(10, 0, 6, ellipse[1].StartPoint);
			Assert.Equal(4.0, GeomOperation.GetArea(ellipse), 9);
			Assert.Equal(4.0 * Math.Sqrt(5.0), GeomOperation.GetLength(ellipse), 9);
		}

		[Fact]
		public void TransformToLcsUndoesTransformToGcsAndRotateTurnsTheAxes()
		{
			Matrix44 lcs = TiltedLcs();
			AssertPoint(1, 2, 3, lcs.TransformToLCS(lcs.TransformToGCS(new CI.Geometry3D.Point3D(1, 2, 3))));

			// A quarter turn around the global x (the local z) takes the local x from the global y to the global z.
			lcs.Rotate(Math.PI / 2, lcs.AxisZ);
			AssertPoint(0, 0, 1, new CI.Geometry3D.Point3D(lcs.AxisX.DirectionX, lcs.AxisX.DirectionY, lcs.AxisX.DirectionZ));
			AssertPoint(10, 0, 7, lcs.TransformToGCS(new CI.Geometry3D.Point3D(2, 0, 0)));
		}

		// A section line through (1,1) along x crosses the 4 x 2 box first at (0,1), on its side
		// from (0,2), and last at (4,1), on its side from (4,0); ahead of (1,1) only (4,1) counts;
		// the line y = 5 misses. (1,0,0) lies a quarter along (0,0,0)-(4,0,0), (5,0,0) past its end.
		[Fact]
		public void ASectionLineCrossesTheOutlineFirstAndLastAlongItsDirection()
		{
			var box = Rectangle(0, 0, 4, 2);
			var begin = new System.Windows.Point(1, 1);
			var along = new Vector(1, 0);

			Assert.True(GeomTools2D.GetIntersectionWithPolyline(begin, along, box, CI.Geometry2D.IntersectionType.CrossBegin, false, out var first, out var firstSide, out _));
			Assert.Equal(new System.Windows.Point(0, 1), first);
			Assert.Equal(new System.Windows.Point(0, 2), firstSide);
			GeomTools2D.GetIntersectionWithPolyline(begin, along, box, CI.Geometry2D.IntersectionType.CrossEnd, false, out var last, out var lastSide, out _);
			Assert.Equal(new System.Windows.Point(4, 1), last);
			Assert.Equal(new System.Windows.Point(4, 0), lastSide);
			GeomTools2D.GetIntersectionWithPolyline(begin, along, box, CI.Geometry2D.IntersectionType.StartPoint, true, out var ahead, out _, out _);
			Assert.Equal(new System.Windows.Point(4, 1), ahead);
			Assert.False(GeomTools2D.GetIntersectionWithPolyline(new System.Windows.Point(1, 5), along, box, CI.Geometry2D.IntersectionType.StartPoint, false, out _, out _, out _));

			var segment = new LineSegment3D(new CI.Geometry3D.Point3D(0, 0, 0), new CI.Geometry3D.Point3D(4, 0, 0));
			Assert.True(segment.ClosestPointTo(new CI.Geometry3D.Point3D(1, 0, 0), out double position));
			Assert.Equal(0.25, position, 12);
			Assert.False(segment.ClosestPointTo(new CI.Geometry3D.Point3D(5, 0, 0), out _, 1e-4, 1e-4));
		}

		// A polyline of a 4 m line and a half circle of radius 1 (length pi) round (4,1,0): the
		// point 4 + pi/4 along it lies 45 degrees round the arc from (4,0,0), at (4 + 0.707, 0.293, 0).
		[Fact]
		public void PositionsAlongAPolylineFollowItsArcs()
		{
			var start = new CI.Geometry3D.Point3D(0, 0, 0);
			var corner = new CI.Geometry3D.Point3D(4, 0, 0);
			var polyline = new PolyLine3D();
			polyline.Add(new LineSegment3D(start, corner));
			polyline.Add(new ArcSegment3D(corner, new CI.Geometry3D.Point3D(5, 1, 0), new CI.Geometry3D.Point3D(4, 2, 0)));

			double length = 4 + Math.PI;
			Assert.Equal(length, GeomOperation.GetLength(polyline), 9);
			double eighth = (4 + Math.PI / 4) / length;
			AssertPoint(4 + Math.Sqrt(0.5), 1 - Math.Sqrt(0.5), 0, GeomOperation.GetPointOnPolyLine(polyline, eighth));

			double found = 0;
			Assert.True(GeomOperation.GetRelativePosition(polyline, new CI.Geometry3D.Point3D(5, 1, 0), ref found, 1e-6));
			Assert.Equal((4 + Math.PI / 2) / length, found, 9);
		}

		// A circle of radius 1 as two half arcs: area pi, centroid at its centre (1, 0).
		[Fact]
		public void ArcOutlineGivesTheCircleArea()
		{
			var circle = new PolyLine2D { StartPoint = new System.Windows.Point(0, 0) };
			circle.Segments.Add(new CircularArcSegment2D(new System.Windows.Point(2, 0), new System.Windows.Point(1, 1)));
			circle.Segments.Add(new CircularArcSegment2D(new System.Windows.Point(0, 0), new System.Windows.Point(1, -1)));

			var characteristics = new Region2DCharacteristics().Calculate(new Region2D(circle));

			Assert.Equal(Math.PI, characteristics.A, 5);
			Assert.Equal(1.0, characteristics.Cgx, 9);
			Assert.Equal(0.0, characteristics.Cgy, 9);
			Assert.Equal(2 * Math.PI, circle.Length, 9);
		}

		// A section 2 wide (y) and 4 high (z) with its corner at the origin: A = 8, Sz = 8,
		// Sy = 16, Iz = 2^3 * 4 / 3 = 32/3, Iy = 2 * 4^3 / 3 = 128/3. Moved to its centroid
		// (1, 2) the first moments vanish and Iz = 2^3 * 4 / 12 = 8/3, Iy = 2 * 4^3 / 12 = 32/3.
		[Fact]
		public void SectionCharacteristicsMoveByTheParallelAxisRule()
		{
			var chars = new SectModelCalcChar { A = 8, Sz = 8, Sy = 16, Iz = 32.0 / 3, Iy = 128.0 / 3, E = 30e9 };

			ISectModelCalcChar moved = chars.GetMoved(new System.Windows.Point(chars.Cgy, chars.Cgz));

			Assert.Equal(1.0, chars.Cgy, 12);
			Assert.Equal(2.0, chars.Cgz, 12);
			Assert.Equal(8.0, moved.A, 12);
			Assert.Equal(0.0, moved.Sy, 12);
			Assert.Equal(0.0, moved.Sz, 12);
			Assert.Equal(8.0 / 3, moved.Iz, 12);
			Assert.Equal(32.0 / 3, moved.Iy, 12);
			Assert.Equal(0.0, moved.E);
		}

		// A unit square offset by 0.1 to the right of its edges: clockwise it shrinks to the
		// square 0.1..0.9 (area 0.64); counter-clockwise the callers pass -0.1 for the same
		// result. Offset by 0.6 nothing is left. The cover strip point (0.05, 0.5) is inside the
		// square but not inside the offset one.
		[Fact]
		public void PolygonOffsetShrinksTheOutlineByTheCover()
		{
			var clockwise = new CI.GiCL2D.BoxListPoint(new System.Collections.Generic.List<System.Windows.Point> { new System.Windows.Point(0, 0), new System.Windows.Point(0, 1), new System.Windows.Point(1, 1), new System.Windows.Point(1, 0) });
			var counterClockwise = new CI.GiCL2D.PolygonReader(new[] { new System.Windows.Point(0, 0), new System.Windows.Point(1, 0), new System.Windows.Point(1, 1), new System.Windows.Point(0, 1) });

			CI.GiCL2D.IPolygonReader[] inner = new CI.GiCL2D.PolygonOffset(clockwise, true, true).MakeOffset(0.1);
			CI.GiCL2D.IPolygonReader[] innerCcw = new CI.GiCL2D.PolygonOffset(counterClockwise, true, true).MakeOffset(-0.1);

			Assert.Single(inner);
			Assert.Equal(0.64, AreaOf(inner[0]), 6);
			Assert.Equal(0.64, AreaOf(innerCcw[0]), 6);
			Assert.Empty(new CI.GiCL2D.PolygonOffset(clockwise, true, true).MakeOffset(0.6));
			Assert.True(new CI.GiCL2D.PointInsideInPolygon(clockwise).PointIsInside(0.05, 0.5));
			Assert.False(new CI.GiCL2D.PointInsideInPolygon(inner[0]).PointIsInside(0.05, 0.5));
			Assert.True(new CI.GiCL2D.PointInsideInPolygon(inner[0]).PointIsInside(0.5, 0.5));
		}

		// The polyline (0,0,0)-(2,0,0)-(2,2,0) is 4 long. The plane y = 1 cuts its second
		// segment at (2, 1, 0), 3 along: 0.75. The plane x = -1 misses it; the first segment's
		// line meets it 1 before the start: -0.25. A vertical segment 4 long meets z = 1 at 0.25.
		[Fact]
		public void PlaneCutsAPolylineAtItsRelativePosition()
		{
			var polyline = new PolyLine3D();
			var a = new CI.Geometry3D.Point3D(0, 0, 0);
			var b = new CI.Geometry3D.Point3D(2, 0, 0);
			polyline.Add(new LineSegment3D(a, b));
			polyline.Add(new LineSegment3D(b, new CI.Geometry3D.Point3D(2, 2, 0)));
			var operation = new PlaneIntersectionOperation(polyline);

			var hit = new PlaneIntersectionOperation.PlaneIntersection();
			Assert.True(operation.IntersectWithPlane(new Vector3D(0, 1, 0), new CI.Geometry3D.Point3D(0, 1, 0), ref hit, 1e-9));
			Assert.Equal(0.75, hit.ShiftAlongMemberPct, 9);
			AssertPoint(2, 1, 0, hit.Intersection);

			var miss = new PlaneIntersectionOperation.PlaneIntersection();
			Assert.False(operation.IntersectWithPlane(new Vector3D(1, 0, 0), new CI.Geometry3D.Point3D(-1, 0, 0), ref miss, 1e-9));
			Assert.Equal(-0.25, miss.ShiftAlongMemberPct, 9);

			var list = new System.Collections.Generic.List<PlaneIntersectionOperation.PlaneIntersection>();
			Assert.True(PlaneIntersectionOperation.GetPlaneIntersections(new LineSegment3D(a, new CI.Geometry3D.Point3D(0, 0, 4)), new Vector3D(0, 0, 1), new CI.Geometry3D.Point3D(0, 0, 1), ref list, 1e-9));
			AssertPoint(0, 0, 1, list[0].Point);
			Assert.Equal(0.25, list[0].ShiftAlongMemberPct, 9);
		}

		private static double AreaOf(CI.GiCL2D.IPolygonReader polygon)
		{
			return new Polygon2D(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, polygon.Count), polygon.GetPointByIndex)).Area;
		}

		private static PolyLine2D Rectangle(double x1, double y1, double x2, double y2)
		{
			var polyline = new PolyLine2D { StartPoint = new System.Windows.Point(x1, y1) };
			polyline.Segments.Add(new LineSegment2D(new System.Windows.Point(x2, y1)));
			polyline.Segments.Add(new LineSegment2D(new System.Windows.Point(x2, y2)));
			polyline.Segments.Add(new LineSegment2D(new System.Windows.Point(x1, y2)));
			polyline.Close();
			return polyline;
		}

		private static void AssertPoint(double x, double y, double z, IPoint3D point)
		{
			Assert.True(Math.Abs(point.X - x) < Eps && Math.Abs(point.Y - y) < Eps && Math.Abs(point.Z - z) < Eps, $"expected ({x}; {y}; {z}), got {point}");
		}
	}
}

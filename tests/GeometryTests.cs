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

		// 006's restraint symbols (and 032's connection cube) take their axes from the member's local
		// system at a position, and keep the global axes where GetLcsOnPosition gives null: a member
		// that has no geometry has no local system, and the call gives null rather than failing.
		[Fact]
		public void MemberWithoutGeometryHasNoLocalSystem()
		{
			GALVENO.StructModel.Structure.IMember1D member = new GALVENO.StructModel.Structure.Member1D();

			Assert.Null(member.GetLcsOnPosition(0.0));
		}

		// 056's opening editors accept an opening only where TestInside finds it inside the section's
		// inset outline: a U-shaped outline does not hold an opening whose corners lie in both arms but
		// whose edges cross the gap between them; one inside an arm is held, one far away is outside, and
		// one that encloses the whole outline is not.
		[Fact]
		public void OpeningAcrossTheGapOfAUShapedOutlineIsNotInside()
		{
			var outline = new CI.GiCL2D.PointInsideInPolygon(new CI.GiCL2D.BoxArrayPoint(new[] { new Point(0, 0), new Point(3, 0), new Point(3, 3), new Point(2, 3), new Point(2, 1), new Point(1, 1), new Point(1, 3), new Point(0, 3) }));
			CI.GiCL2D.PointInsideInPolygon Rect(double x0, double y0, double x1, double y1) => new CI.GiCL2D.PointInsideInPolygon(new CI.GiCL2D.BoxArrayPoint(new[] { new Point(x0, y0), new Point(x1, y0), new Point(x1, y1), new Point(x0, y1) }));

			Assert.Equal(CI.GiCL2D.PositionPointToPolygon.PointIsPartlyInside, outline.TestInside(Rect(0.5, 2, 2.5, 2.5)));
			Assert.Equal(CI.GiCL2D.PositionPointToPolygon.PointIsInside, outline.TestInside(Rect(0.2, 1.5, 0.8, 2.5)));
			Assert.Equal(CI.GiCL2D.PositionPointToPolygon.PointIsOutside, outline.TestInside(Rect(5, 5, 6, 6)));
			Assert.Equal(CI.GiCL2D.PositionPointToPolygon.PointIsPartlyInside, outline.TestInside(Rect(-1, -1, 4, 4)));
		}

		// 056's opening editor refuses an opening whose edges cross: a square typed with its closing
		// point repeated does not cross itself, a bow tie does.
		[Fact]
		public void OpeningWithItsClosingPointRepeatedDoesNotCrossItself()
		{
			var square = new[] { new Point(0, 0), new Point(1, 0), new Point(1, 1), new Point(0, 1), new Point(0, 0) };
			var bowTie = new[] { new Point(0, 0), new Point(1, 1), new Point(1, 0), new Point(0, 1) };

			Assert.False(new CI.GiCL2D.PolygonSelfCrossing(new CI.GiCL2D.BoxArrayPoint(square), true).IsCrossing);
			Assert.True(new CI.GiCL2D.PolygonSelfCrossing(new CI.GiCL2D.BoxArrayPoint(bowTie), true).IsCrossing);
		}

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

		// 143's bolt detailing cuts a plate outline's arcs into chords before it measures edge
		// distances; the callers give the deviation (the degrees one chord turns) as 15, 15.0 or 15d,
		// and each form cuts a quarter arc of radius 1 into the same six chords of 15 degrees.
		[Fact]
		public void ArcIsCutAlikeWhetherTheDeviationIsWrittenWholeOrDecimal()
		{
			double s = Math.Sqrt(0.5);
			var arc = new PolyLine3D(new ISegment3D[] { new ArcSegment3D(new CI.Geometry3D.Point3D(1, 0, 0), new CI.Geometry3D.Point3D(s, s, 0), new CI.Geometry3D.Point3D(0, 1, 0)) });
			var whole = new System.Collections.Generic.List<IPoint3D>();
			var written = new System.Collections.Generic.List<IPoint3D>();

			GeomOperation.ConvertPolylineToPointList(arc, whole, false, 15);
			GeomOperation.ConvertPolylineToPointList(arc, written, false, 15.0);

			Assert.Equal(6, whole.Count);
			Assert.Equal(6, written.Count);
			AssertPoint(Math.Cos(Math.PI / 12), Math.Sin(Math.PI / 12), 0, whole[1]);
			AssertPoint(Math.Cos(Math.PI / 12), Math.Sin(Math.PI / 12), 0, written[1]);
		}

		// A 4 x 4 square with a 2 x 2 opening in its middle: counting the turn of the border (the
		// mesh builder's way) and casting a ray tell the same points inside, the wall but not the
		// opening nor a point beside the square.
		[Fact]
		public void WindingAndRayCastingAgreeAboutARegionWithAnOpening()
		{
			var region = new Region2D(Square(0, 4));
			region.AddOpening(Square(1, 3));
			foreach (PointInsideRegion2D.MethodType method in new[] { PointInsideRegion2D.MethodType.RayCasting, PointInsideRegion2D.MethodType.IncreasingVectorCount })
			{
				var inside = new PointInsideRegion2D(region) { Method = method };
				Point wall = new Point(0.5, 0.5), opening = new Point(2, 2), beside = new Point(5, 1);
				Assert.True(inside.IsInside(ref wall), method.ToString());
				Assert.False(inside.IsInside(ref opening), method.ToString());
				Assert.False(inside.IsInside(ref beside), method.ToString());
			}
		}

		// A hollow section drawn with its outline and opening both counter-clockwise (as the shapes
		// draw them): its union, as the base plate's supporting areas are united, keeps the opening.
		[Fact]
		public void ClippingKeepsAnOpeningOfTheOutlinesWinding()
		{
			var clipper = new ClipperController();
			clipper.Add(new Rectangle2DHollow(1.0, 1.0, 0.1, 0.1, 0.1, 0.1), ClipperLib.PolyType.ptSubject);
			var union = System.Linq.Enumerable.Single(clipper.Union());

			Assert.Single(union.Openings);
			Assert.Equal(1.0 - 0.64, new Region2DCharacteristics().Calculate(union).A, 6);
		}

		// 118's comparers match two values with ApproxEqual within an absolute tolerance (PBush20Comparer
		// calls it AreAbsEqual; ConcreteSteelKey matches volumes within 10.0): 100 and 1000 differ.
		[Fact]
		public void ApproxEqualComparesWithinAnAbsoluteTolerance()
		{
			Assert.False(CI.Math.Numerical.ApproxEqual(100.0, 1000.0, 10.0));
			Assert.True(CI.Math.Numerical.ApproxEqual(100.0, 105.0, 10.0));
		}

		private static PolyLine2D Square(double from, double to)
		{
			var square = new PolyLine2D(new Polygon2D(new[] { new Point(from, from), new Point(to, from), new Point(to, to), new Point(from, to) }));
			square.Close();
			return square;
		}

		private static void AssertPoint(double x, double y, double z, IPoint3D point)
		{
			Assert.True(Math.Abs(point.X - x) < Eps && Math.Abs(point.Y - y) < Eps && Math.Abs(point.Z - z) < Eps, $"expected ({x}; {y}; {z}), got {point}");
		}
	}
}

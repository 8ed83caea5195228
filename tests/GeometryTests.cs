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

		private static void AssertPoint(double x, double y, double z, IPoint3D point)
		{
			Assert.True(Math.Abs(point.X - x) < Eps && Math.Abs(point.Y - y) < Eps && Math.Abs(point.Z - z) < Eps, $"expected ({x}; {y}; {z}), got {point}");
		}
	}
}

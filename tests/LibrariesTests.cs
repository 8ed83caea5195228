using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using Xunit;

namespace Tests
{
	public class LibrariesTests
	{
		// A 300 x 500 rectangle with a centred 100 x 300 opening: A = 0.12, I1 = (0.3 * 0.5^3 - 0.1 * 0.3^3) / 12
		// = 0.0029, Wel1 = I1 / 0.25 = 0.0116, Wpl1 = (0.3 * 0.5^2 - 0.1 * 0.3^2) / 4 = 0.0165; about the short
		// axis I2 = (0.5 * 0.3^3 - 0.3 * 0.1^3) / 12 = 0.0011, Wpl2 = (0.5 * 0.3^2 - 0.3 * 0.1^2) / 4 = 0.0105;
		// the surface to paint is both perimeters, 2.4; Wel2 = I2 / 0.15. The section's values read before
		// the opening was cut (A = 0.15) are recalculated once the section is told of the edit.
		[Fact]
		public void CrossSectionPropertiesComeFromItsComponents()
		{
			var section = new CrossSection();
			section.Components.Add(new CssComponent(Rectangle(0.3, 0.5), new MaterialConcrete()));
			Assert.Equal(0.15, section.CssCharact.A, 9);
			((Region2D)section.Components.Items[0].Geometry).AddOpening(Closed(new Point(-0.05, -0.15), new Point(-0.05, 0.15), new Point(0.05, 0.15), new Point(0.05, -0.15)));
			section.RecalcCharacteristic = true;

			ICrossSectionCharacteristics c = section.CssCharact;
			Assert.Equal(0.12, c.A, 9);
			Assert.Equal(0.0029, c.I1, 9);
			Assert.Equal(0.0011, c.I2, 9);
			Assert.Equal(0.0116, c.Wel1, 9);
			Assert.Equal(0.0011 / 0.15, c.Wel2, 9);
			Assert.Equal(0.0165, c.Wpl1, 6);
			Assert.Equal(0.0105, c.Wpl2, 6);
			Assert.Equal(2.4, c.PaintingSurface, 9);
			Assert.Equal(new Rect(-0.15, -0.25, 0.3, 0.5), section.Bounds);
		}

		// A 200 x 200 x 10 square tube has the same second moment about every axis: its principal
		// angle is 0 (the steel checks turn the forces by it), not the round-off's 45 degrees, and
		// Wel1 = I1 / 0.1 = ((0.2^4 - 0.18^4) / 12) / 0.1.
		[Fact]
		public void SquareTubeKeepsItsAxes()
		{
			var section = new CrossSection();
			section.Components.Add(new CssComponent(new Rectangle2DHollow(0.2, 0.2, 0.01, 0.01, 0.01, 0.01), new MaterialConcrete()));

			Assert.Equal(0.0, section.CssCharact.Alpha, 12);
			Assert.Equal((0.0016 - 0.00104976) / 12 / 0.1, section.CssCharact.Wel1, 12);
		}

		private static Region2D Rectangle(double width, double height)
		{
			return new Region2D(Closed(new Point(-width / 2, -height / 2), new Point(width / 2, -height / 2), new Point(width / 2, height / 2), new Point(-width / 2, height / 2)));
		}

		private static PolyLine2D Closed(params Point[] points)
		{
			var polyline = new PolyLine2D(new Polygon2D(points));
			polyline.Close();
			return polyline;
		}
	}
}

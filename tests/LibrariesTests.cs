using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using Xunit;

namespace Tests
{
	public class LibrariesTests
	{
		// EN 1992-1-1 Table 3.1, worked by hand. C30/37: fcm = 38 MPa, fctm = 0.30 * 30^(2/3) = 2.897 MPa,
		// Ecm = 22 * 3.8^0.3 = 32.84 GPa, the parabola from 2.0 per mille to 3.5 with n = 2.
		// C70/85 (fck > 50): fctm = 2.12 ln(1 + 7.8) = 4.611 MPa, ec2 = 2.0 + 0.085 * 20^0.53 = 2.416,
		// ecu2 = 2.6 + 35 * 0.2^4 = 2.656, n = 1.4 + 23.4 * 0.2^4 = 1.437; the bilinear diagram's
		// plateau starts at ec3 = 1.75 + 0.55 * 20 / 40 = 2.025 per mille.
		[Fact]
		public void ConcreteOfEn1992TakesItsPropertiesFromFck()
		{
			var c30 = new MatConcreteECEN { Fck = 30e6, DiagramType = ConcDiagramType.Parabolic };
			Assert.Equal(2.897e6, c30.Fctm, 1e3);
			Assert.Equal(32.84e9, c30.Ecm, 1e7);
			Assert.Equal(2.0e-3, c30.GetEc(), 9);
			Assert.Equal(3.5e-3, c30.GetEcu(), 9);
			Assert.Equal(2.0, c30.GetN(), 9);
			Assert.Equal(20e6, c30.GetEcuReduced(1.0, 1.5), 0);

			var c70 = new MatConcreteECEN { Fck = 70e6, DiagramType = ConcDiagramType.Parabolic };
			Assert.Equal(4.611e6, c70.Fctm, 1e3);
			Assert.Equal(2.416e-3, c70.GetEc(), 6);
			Assert.Equal(2.656e-3, c70.EpsCu2, 6);
			Assert.Equal(1.437, c70.GetN(), 3);
			c70.DiagramType = ConcDiagramType.Bilinear;
			Assert.Equal(2.025e-3, c70.GetEc(), 6);
		}

		// EN 1993-1-1 Table 3.1: S355's 355 MPa hold up to 40 mm, a 50 mm plate has 335 MPa.
		[Fact]
		public void SteelOfEn1993IsWeakerInThickParts()
		{
			IMatSteel steel = new MatSteelECEN { fy = 355e6, fu = 490e6, fy40 = 335e6, fu40 = 470e6, E = 210e9, Poisson = 0.3 };
			Assert.Equal(355e6, steel.GetFy(0.040));
			Assert.Equal(335e6, steel.GetFy(0.050));
			Assert.Equal(470e6, steel.GetFu(0.050));
			Assert.Equal(80.77e9, steel.G, 1e7);
		}

		// A 300 x 500 rectangle with a centred 100 x 300 opening: A = 0.12, I1 = (0.3 * 0.5^3 - 0.1 * 0.3^3) / 12
		// = 0.0029, Wel1 = I1 / 0.25 = 0.0116, Wpl1 = (0.3 * 0.5^2 - 0.1 * 0.3^2) / 4 = 0.0165; about the short
		// axis I2 = (0.5 * 0.3^3 - 0.3 * 0.1^3) / 12 = 0.0011, Wpl2 = (0.5 * 0.3^2 - 0.3 * 0.1^2) / 4 = 0.0105;
		// the surface to paint is both perimeters, 2.4.
		[Fact]
		public void CrossSectionPropertiesComeFromItsComponents()
		{
			var section = new CrossSection();
			section.Components.Add(new CssComponent(Rectangle(0.3, 0.5), new MaterialConcrete()));
			((Region2D)section.Components.Items[0].Geometry).AddOpening(Closed(new Point(-0.05, -0.15), new Point(-0.05, 0.15), new Point(0.05, 0.15), new Point(0.05, -0.15)));
			section.RecalcCharacteristic = true;

			ICrossSectionCharacteristics c = section.CssCharact;
			Assert.Equal(0.12, c.A, 9);
			Assert.Equal(0.0029, c.I1, 9);
			Assert.Equal(0.0011, c.I2, 9);
			Assert.Equal(0.0116, c.Wel1, 9);
			Assert.Equal(0.0165, c.Wpl1, 6);
			Assert.Equal(0.0105, c.Wpl2, 6);
			Assert.Equal(2.4, c.PaintingSurface, 9);
			Assert.Equal(new Rect(-0.15, -0.25, 0.3, 0.5), section.Bounds);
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

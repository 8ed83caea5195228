using GALVENO.StructModel.Libraries.CrossSection;
using Xunit;

namespace Tests
{
	public class StructuralModelToolsTests
	{
		// A T built by the cross-section factory (h 0.4, flange 0.3 x 0.02, web 0.01): its area,
		// centroid and second moments are the hand values (parallel axes); the reversed T is the
		// same section upside down.
		[Fact]
		public void CssFactoryBuildsTeeWithHandValues()
		{
			double h = 0.4, b = 0.3, tf = 0.02, tw = 0.01, hw = h - tf;
			double af = b * tf, aw = tw * hw, a = af + aw;
			double yc = (af * (h - 0.5 * tf) + aw * 0.5 * hw) / a;
			double iy = b * tf * tf * tf / 12 + af * (h - 0.5 * tf - yc) * (h - 0.5 * tf - yc)
				+ tw * hw * hw * hw / 12 + aw * (0.5 * hw - yc) * (0.5 * hw - yc);
			double iz = tf * b * b * b / 12 + hw * tw * tw * tw / 12;

			var factory = new CssFactory(null, null);
			ICrossSection tee = factory.CreateTShapeCSS(h, b, tf, tw, null, "T");
			Assert.Equal("T", tee.Name);
			Assert.Single(tee.Components);
			Assert.Equal(a, tee.CssCharact.A, 9);
			Assert.Equal(yc, tee.CssCharact.Cgy, 9);
			Assert.Equal(iy, tee.CssCharact.I1, 10);
			Assert.Equal(iz, tee.CssCharact.I2, 10);

			ICrossSection reversed = factory.CreateTrevShapeCSS(h, b, tf, tw, null, "Trev");
			Assert.Equal(a, reversed.CssCharact.A, 9);
			Assert.Equal(h - yc, reversed.CssCharact.Cgy, 9);
			Assert.Equal(iy, reversed.CssCharact.I1, 10);

			ICrossSection trapezoid = factory.CreateTrapezoidCSS(0.6, 0.2, 0.4, null, "Tr");
			Assert.Equal(0.5 * (0.2 + 0.4) * 0.6, trapezoid.CssCharact.A, 9);
			Assert.Equal(0.6 * (0.4 + 2 * 0.2) / (3 * (0.4 + 0.2)), trapezoid.CssCharact.Cgy, 9);
		}
	}
}

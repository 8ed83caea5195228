using CI.Geometry2D;
using Xunit;

namespace Tests
{
	public class CompositeBeamShapeTests
	{
		// A composite I beam as the single-check project loads it (made, then SetDimensions): the I
		// 1.0 high, bottom flange 0.6 x 0.1, top flange 0.4 x 0.1, chamfers 0.1 high to a 0.2 web, so
		// by hand A = 0.06 + 0.04 + 0.12 + 0.03 + 0.04 = 0.29, each part at its centroid's height (a
		// chamfer's h / 3 * (b1 + 2 b2) / (b1 + b2) above its base); the slab 0.2 thick from 1.0 left to 0.5 right
		// of the axis over a 0.4 x 0.05 downstand: A = 0.3 + 0.02 = 0.32, its centroid x
		// 0.3 * -0.25 / 0.32 and y (0.02 * 1.025 + 0.3 * 1.15) / 0.32 above the beam's bottom, the
		// whole 1.25 high centred on the origin.
		[Fact]
		public void CompositeIBeamPartsHaveHandAreasAndCentroids()
		{
			var shape = new CompositeBeamIgenT();
			shape.SetDimensions(0.6, 0.1, 0.1, 0.2, 1.0, 0.1, 0.1, 0.4, 0.2, 1.0, 0.5, 0.05, 0.4);

			var beam = new Region2DCharacteristics().Calculate(shape.CrossSection_1stPart);
			var slab = new Region2DCharacteristics().Calculate(shape.CrossSection_2ndPart);

			Assert.Equal(0.29, beam.A, 9);
			Assert.Equal(0.0, beam.Cgx, 9);
			Assert.Equal((0.06 * 0.05 + 0.04 * (0.1 + 0.1 / 3 * 1.0 / 0.8) + 0.12 * 0.5 + 0.03 * (0.8 + 0.1 / 3 * 1.0 / 0.6) + 0.04 * 0.95) / 0.29 - 0.625, beam.Cgy, 9);
			Assert.Equal(0.32, slab.A, 9);
			Assert.Equal(-0.075 / 0.32, slab.Cgx, 9);
			Assert.Equal((0.0205 + 0.345) / 0.32 - 0.625, slab.Cgy, 9);
		}
	}
}

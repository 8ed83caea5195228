using System.Windows;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using Xunit;

namespace Tests
{
	public class TypesTests
	{
		// A 0.3 x 0.5 section with its corner at the origin: A = 0.15, centroid (0.15, 0.25),
		// Ix about the x axis = 0.3 * 0.5^3 / 3 = 0.0125, I1 about the centroid = 0.3 * 0.5^3 / 12
		// = 0.003125, principal axis along x. The weakened section takes away a duct of 0.01 at
		// (0.15, 0.1), given as a point area the way the components view adds bars:
		// A = 0.14, Cgy = (0.0375 - 0.001) / 0.14, Ix = 0.0125 - 0.1^2 * 0.01 = 0.0124,
		// Ixy = 0.15 * 0.15 * 0.25 - 0.15 * 0.1 * 0.01 = 0.005475.
		[Fact]
		public void SectionCharacteristicsAreAboutTheOriginAndTakeBarsAsPointAreas()
		{
			var section = new CrossSection();
			var outline = new PolyLine2D(new Polygon2D(new[] { new Point(0, 0), new Point(0.3, 0), new Point(0.3, 0.5), new Point(0, 0.5) }));
			outline.Close();
			section.Components.Add(new CssComponent(new Region2D(outline), new MaterialConcrete()));

			var css = (Characteristics)section.CssCharact;
			Assert.Equal(0.0125, css.Ix, 12);
			Assert.Equal(0.003125, section.CssCharact.I1, 12);
			Assert.Equal(0.0, section.CssCharact.Alpha, 12);

			var weakened = new Characteristics();
			weakened.Add(css);
			weakened.Subtract(new Characteristics { A = 0.01, Sy = 0.15 * 0.01, Sx = 0.1 * 0.01, Iy = 0.15 * 0.15 * 0.01, Ix = 0.1 * 0.1 * 0.01, Ixy = 0.15 * 0.1 * 0.01 });
			Assert.Equal(0.14, weakened.A, 12);
			Assert.Equal(0.15, weakened.Cgx, 12);
			Assert.Equal(0.0365 / 0.14, weakened.Cgy, 12);
			Assert.Equal(0.0124, weakened.Ix, 12);
			Assert.Equal(0.005475, weakened.Ixy, 12);
		}

		// The store's cross-section update edits a clone: the original's listeners hear nothing of it.
		[Fact]
		public void ClonedSectionKeepsNoneOfTheOriginalsListeners()
		{
			var section = new CrossSection();
			int told = 0;
			section.PropertyChanged += (s, e) => told++;
			var copy = (CrossSection)section.Clone();
			copy.Name = "copy";
			Assert.Equal(0, told);
		}
	}
}

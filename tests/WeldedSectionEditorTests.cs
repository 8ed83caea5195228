using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using Xunit;

namespace Tests
{
	public class WeldedSectionEditorTests
	{
		// A welded I made of its plates (web 0, flanges 1 and 2) gives the area and centroid of the three
		// plates, and the welded I editor shows its overall height (web plus both flanges) and plate names.
		// (AplyChanges names WPF's MessageBox, which Mono can't load, so applying is not run here.)
		[Fact]
		public void WeldedIEditorLoadsTheRegeneratedPlates()
		{
			var section = new CrossSectionWeldedI
			{
				Id = 3,
				Material = new MatSteelECEN { fy = 355e6, fu = 490e6, E = 210e9, Poisson = 0.3 },
				FlangeWidth = 0.2, FlangeThickness = 0.012, WebHeight = 0.3, WebThickness = 0.008,
				FlangeMPRLName = "P12", WebMPRLName = "P8",
			};
			section.RegenerateCrossSection();

			Assert.Equal(3, section.Components.Count);
			Assert.Equal(2 * 0.2 * 0.012 + 0.3 * 0.008, section.CssCharact.A, 9);
			Assert.Equal(0.162, section.CssCharact.Cgy, 9);
			Assert.Equal(0.324, section.Components.Items[1].Geometry.Outline.StartPoint.Y, 9);

			var editor = new NewEditWeldedICssVM((IMprlManager)null) { OriginalCss = section };
			Assert.Equal(0.324, editor.Height, 9);
			Assert.Equal(0.2, editor.FlangeWidth, 9);
			Assert.Equal("P12", editor.FlangeMprlName);
			Assert.Same(section.Material, editor.Material);
		}
	}
}

using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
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

		// The flanged box editor reads a web plate picked from the library's plate tables at the
		// thickness the table keeps (3/8" = 9.525 mm), not at a number read from its name (3 mm):
		// both flanges widen to the two webs.
		[Fact]
		public void BoxEditorReadsTheLibraryPlatesThickness()
		{
			var plates = new MprlTable { UniqueId = System.Guid.NewGuid(), ContainerType = TableContainerType.Plate, Name = "Plates" };
			var plate = new MprlElementData { Name = "PL 3/8", UniqueElementId = System.Guid.NewGuid(), DatabaseTableUniqueId = plates.UniqueId };
			plate.Data.Add(new PropertyDescriptor { Name = "Thickness", Value = 0.009525 });
			plates.Elements.Add(plate);
			plates.Headers.Add(new MprlElementHeader { Name = plate.Name, UniqueElementId = plate.UniqueElementId, DatabaseTableUniqueId = plates.UniqueId });
			var storage = new XamlStorage();
			storage.StorageData.Tables.Add(plates);

			var editor = new NewEditBoxFlCssVM(new SyneLin.MprlManager.MprlManager { Storage = storage }) { WebMprlName = "PL 3/8" };

			Assert.Equal(2 * 0.009525, editor.BottomFlangeWidth, 9);
			Assert.Equal(2 * 0.009525, editor.UpperFlangeWidth, 9);
		}
	}
}

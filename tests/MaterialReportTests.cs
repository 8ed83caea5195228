using System.Globalization;
using System.Linq;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using Xunit;

namespace Tests
{
	public class MaterialReportTests
	{
		// The model's material report lists a general material that a cross-section uses once,
		// however many components use it; an unused one and a concrete get no general row.
		[Fact]
		public void GeneralMaterialRowsListEachUsedMaterialOnce()
		{
			var model = new StructuralModel();
			var used = new MaterialGeneral { Name = "Glass" };
			var unused = new MaterialGeneral { Name = "Spare" };
			var concrete = new MaterialConcrete { Name = "C30/37" };
			var materials = model.ContainerStorage.GetContainer<IMaterial>();
			materials.Add(unused);
			materials.Add(used);
			materials.Add(concrete);
			var section = new CrossSection();
			section.Components.Add(new CssComponent { Material = used });
			section.Components.Add(new CssComponent { Material = concrete });
			section.Components.Add(new CssComponent { Material = used });
			model.ContainerStorage.GetContainer<ICrossSection>().Add(section);

			var report = new MaterialReportModel(model, CultureInfo.InvariantCulture);

			Assert.True(report.IsMaterialGeneral());
			Assert.Equal(new[] { "Glass" }, report.GetMaterialGeneral().Select(row => row.Name));
		}
	}
}

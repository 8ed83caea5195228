using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Sync;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Service;
using Xunit;

namespace Tests
{
	public class MaterialConverterTests
	{
		// The model's concrete and steel become library materials under their ids, paired back
		// with them; a Eurocode concrete picked in the library becomes the model's EN concrete.
		[Fact]
		public void LibraryMaterialIsConvertedIntoTheModel()
		{
			IMaterial concrete = new MaterialConcrete { Id = 3, Name = "C25/30" };
			IMaterial steel = new MaterialSteel { Id = 5, Name = "S355" };
			var wsMaterials = new Dictionary<int, MaterialData>();
			var table = new MaterialContainerConversionTable();

			new WsSMMaterialCSSConverter().SyncMaterialsSMtoWS(CodeType.ECEN, wsMaterials, table, new Dictionary<int, IMaterial> { { 3, concrete }, { 5, steel } });

			Assert.Equal(MaterialType.Concrete, wsMaterials[3].IdMprl.Type);
			Assert.Equal("S355", wsMaterials[5].ReadName());
			Assert.Equal(MaterialType.Steel, wsMaterials[5].IdMprl.Type);
			Assert.True(table.TryGetMaterial(3, out IMaterial paired));
			Assert.Same(concrete, paired);

			var picked = new MaterialData { Id = 7, IdMprl = new MaterialMprlData { Name = "C30/37", Type = MaterialType.Concrete, CountryCode = CodeType.ECEN } };
			IMaterial created = WsSMMaterialCSSConverter.FromWs(picked);

			Assert.IsType<MatConcreteECEN>(created);
			Assert.Equal(7, created.Id);
			Assert.Equal("C30/37", created.Name);
		}
	}
}

using GALVENO.Services.Common;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.StructModel;
using Xunit;

namespace Tests
{
	// 125's steel check model, as its ServiceEntryPoint.GetModel makes it from the service input.
	public class SteelServiceOneModelTests
	{
		private static SteelServiceOneModel Model(StructuralModel structure)
		{
			var input = new ServiceInputData { StructuralModel = structure, ProjectName = "frame.ideaCon" };
			return new SteelServiceOneModel(input, null);
		}

		// A model read without an EN steel setup gets the default one, kept under id 1 in the model.
		[Fact]
		public void ModelWithoutSteelSetupGetsTheDefaultOne()
		{
			var structure = new StructuralModel();
			SteelServiceOneModel model = Model(structure);

			model.InitializeDataAfterRead();

			Assert.NotNull(model.SteelSetupECEN);
			Assert.Same(model.SteelSetupECEN, structure.ContainerStorage.GetContainer<ISteelSetupECEN>().GetValue(1));
			Assert.Equal("frame.ideaCon", model.ProjectFileName);
		}

		// A model that has its own steel setup keeps it: its values reach the check.
		[Fact]
		public void ModelKeepsItsOwnSteelSetup()
		{
			var structure = new StructuralModel();
			var own = new SteelSetupECEN { MaxRatioBucklingLength = 7.5 };
			structure.ContainerStorage.GetContainer<ISteelSetupECEN>().AddWithId(own, 1);
			SteelServiceOneModel model = Model(structure);

			model.InitializeDataAfterRead();

			Assert.Same(own, model.SteelSetupECEN);
			Assert.Equal(7.5, model.SteelSetupECEN.MaxRatioBucklingLength);
			Assert.Single(structure.ContainerStorage.GetContainer<ISteelSetupECEN>().GetElements());
		}
	}
}

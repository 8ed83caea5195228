using System.Linq;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Services.Prestress;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Xunit;

namespace Tests
{
	public class ConstrStageRowTests
	{
		// A construction stage's row lists only the stage's standard permanent cases: not its self weight,
		// prestressing or variable cases.
		[Fact]
		public void StageRowListsOnlyTheStandardPermanentCases()
		{
			var stage = new ConstructionStage();
			var dead = new LoadCase { Name = "G", LoadType = LoadCaseType.PermanentStandard };
			stage.LoadCases.Add(new LoadCase { Name = "SW", LoadType = LoadCaseType.SelfWeight });
			stage.LoadCases.Add(dead);
			stage.LoadCases.Add(new LoadCase { Name = "P", LoadType = LoadCaseType.PermanentPrestressing });
			stage.LoadCases.Add(new LoadCase { Name = "Q", LoadType = LoadCaseType.VariableStandard });

			var row = new ConstrStageViewModel(stage, false);

			Assert.Same(dead, row.PermanentLoadCases.Single());
		}
	}
}

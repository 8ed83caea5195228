using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation;
using Xunit;

namespace Tests
{
	public class TendonCreatorsTests
	{
		// The section check's "tendons in a row" command: the creator takes the section, the project's
		// tendon material and code setup, starts with one row along the lower face and lays it; a row
		// with ducts lays its duct row first and its tendons, post-tensioned, name that row.
		[Fact]
		public void TendonRowWithDuctsIsLaidAlongTheLowerFace()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var reinf = project.Sections.Single().ReinfSection;
			var steel = new MaterialPrestressSteel { Area = 150e-6, Diameter = 0.0157 };
			var creator = new TendonCreatorInLayerCollection();
			creator.SetReinfSectionAndComponent(reinf, 0.0);
			creator.TendonMaterial = steel;
			creator.ConcSetup = project.ConcreteSetup;
			creator.CreateDefaultLayer();
			creator.Layers[0].NumberReinfBars = 3;
			creator.Layers[0].NumStrandsInTendon = 4;
			creator.Layers[0].AddDuct = true;
			creator.CreateTendons(project.ConcreteSetup);

			Assert.True(reinf.ExistTendon());
			var ducts = reinf.TendonDuctLayers.Single();
			var tendons = (TendonLayerUniform)reinf.TendonLayers.Single();
			Assert.Equal(ducts.Id, tendons.IdTendonDuctLayer);
			Assert.Equal(3, tendons.Bars.Count);
			var bar = (TendonBar)tendons.Bars[0];
			Assert.True(bar.IsPostTensioned);
			Assert.Equal(600e-6, bar.As, 12);
			double bottom = reinf.CrossSection.Components.Single().Geometry.Outline.Segments.Min(s => s.EndPoint.Y);
			Assert.Equal(bottom + 0.06, bar.CentrePoint.Y, 9);
			Assert.Equal(ducts.Bars[2].CentrePoint, tendons.Bars[2].CentrePoint);
		}

		// A single tendon laid in its own duct, moved in the tendons' editor through its row
		// (CssSingleTendonAndDuctLayersVMData, the row the editor shows for a tendon with its duct):
		// the tendon goes along with the duct.
		[Fact]
		public void SingleTendonMovesWithItsDuct()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var reinf = project.Sections.Single().ReinfSection;
			var creator = new TendonCreatorInLayerCollection();
			creator.SetReinfSectionAndComponent(reinf, 0.0);
			creator.TendonMaterial = new MaterialPrestressSteel { Area = 150e-6, Diameter = 0.0157 };
			creator.ConcSetup = project.ConcreteSetup;
			creator.CreateDefaultLayer();
			creator.Layers[0].NumberReinfBars = 1;
			creator.Layers[0].NumStrandsInTendon = 4;
			creator.Layers[0].AddDuct = true;
			creator.CreateTendons(project.ConcreteSetup);
			var tendon = reinf.TendonLayers.Single();
			var duct = reinf.TendonDuctLayers.Single();
			var row = new CssSingleTendonAndDuctLayersVMData(reinf, tendon, duct, tendon.Id, false, null);

			double x = tendon.Bars[0].CentrePoint.X + 0.05;
			row.CentreX = x;

			Assert.Equal(x, duct.Bars[0].CentrePoint.X, 9);
			Assert.Equal(duct.Bars[0].CentrePoint, tendon.Bars[0].CentrePoint);
		}
	}
}

using System.Linq;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.SectionModel.Ec2;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material.ECEN;
using Xunit;

namespace Tests
{
	public class ReinforcedSectModelTests
	{
		// The ULS model of a 0.3 x 0.5 m C30/37 beam with three 16 mm bars, as the single check's EC2
		// operations join the factory (EC2 creators over the view model's cache): the concrete at
		// fcd = 30/1.5 MPa over 0.15 m², the bars at fyk/1.15; asked again from history the same model
		// comes back, and a changed section (its master forgotten) is made anew.
		[Fact]
		public void UltimateModelTakesDesignValuesAndIsKeptBySection()
		{
			var project = Project(out IReinforcedSection reinfSection);
			var cache = new ReinforcedSectModelCache();
			var factory = new ReinforcedSectModelFactory(new ModelCreatorFactoryECEN(project.ConcreteSetup), cache);

			IReinforcedSectModel model = factory.GetModel(ReinfSectModelType.ULS, reinfSection, null, false);

			var concrete = model.SectCompModels.OfType<ModelPolygonComponent>().Single();
			Assert.Equal(0.15, concrete.Area, 6);
			Assert.Equal(20e6, concrete.Strength, 0);
			var bars = model.SectCompModels.OfType<ModelBarComponent>().ToList();
			Assert.Equal(3, bars.Count);
			Assert.All(bars, b => Assert.Equal(((IMatReinforcementECEN)b.Material).Fyk / 1.15, b.Strength, 0));
			Assert.Same(model, factory.GetModel(ReinfSectModelType.ULS, reinfSection, null, true));

			cache.RemoveMaster(reinfSection);
			Assert.NotSame(model, factory.GetModel(ReinfSectModelType.ULS, reinfSection, null, true));

			// αcc as the code values' page writes it back, to the value its names call NA_Alphacc_92_1_1 (Coeff_7_1): fcd = 0.85·30/1.5 MPa.
			((SetupValueBaseEc)((ConcSetupEc2)project.ConcreteSetup).ValuesArray[(int)ConcSetupEc2.SetupValue.Coeff_7_1]).GeneralValueObject = 0.85;
			Assert.Equal(17e6, new ModelCreatorFactoryECEN(project.ConcreteSetup).CreateModel(ReinfSectModelType.ULS, reinfSection, null).SectCompModels.OfType<ModelPolygonComponent>().Single().Strength, 0);
		}

		// A serviceability model takes the characteristic strengths of concrete and bars, and the ULS model kept from
		// before is not handed out for it.
		[Fact]
		public void ServiceabilityModelTakesCharacteristicValues()
		{
			var project = Project(out IReinforcedSection reinfSection);
			var factory = new ReinforcedSectModelFactory(new ModelCreatorFactoryECEN(project.ConcreteSetup), new ReinforcedSectModelCache());
			IReinforcedSectModel uls = factory.GetModel(ReinfSectModelType.ULS, reinfSection, null, false);

			IReinforcedSectModel sls = factory.GetModel(ReinfSectModelType.SLSCharacteristic, reinfSection, null, true);

			Assert.NotSame(uls, sls);
			Assert.Equal(30e6, sls.SectCompModels.OfType<ModelPolygonComponent>().Single().Strength, 0);
			Assert.All(sls.SectCompModels.OfType<ModelBarComponent>(), b => Assert.Equal(((IMatReinforcementECEN)b.Material).Fyk, b.Strength, 0));
		}

		private static SingleCheckProject Project(out IReinforcedSection reinfSection)
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var rect = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 0, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(rect.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			rect.CreateReinforcement(project.ConcreteSetup, true);
			reinfSection = section.ReinfSection;
			return project;
		}
	}
}

using System.Linq;
using CI.Common;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.StructModel.Loading;
using Xunit;

namespace Tests
{
	public class ConcreteCalcManagerTests
	{
		// The design of a 0.3 x 0.5 m C30/37 beam's reinforcement (three 16 mm bars, MRd 113 kNm by
		// EN 1992-1-1) as the single check's EC2 operations ask for it: the bars laid by the creator
		// carry 80 kNm, and the section is reported designed; under 150 kNm they do not suffice, and
		// the design is not met.
		[Fact]
		public void DesignedReinforcementMustCarryTheSectionsLoads()
		{
			ConcreteCalcManagerEC2 manager = Manager(80e3, true, out IReinforcedSection reinfSection, out ReinfCreatorSectBase creator);
			Assert.True(manager.DesignReinforcement(reinfSection, creator));

			manager = Manager(150e3, true, out reinfSection, out creator);
			Assert.False(manager.DesignReinforcement(reinfSection, creator));
		}

		private static ConcreteCalcManagerEC2 Manager(double my, bool designAvailable, out IReinforcedSection reinfSection, out ReinfCreatorSectBase creator)
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var rect = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 0, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(rect.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			rect.CreateReinforcement(project.ConcreteSetup, true);
			((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single().LoadingInSection.ULSLoad.SetInternalForce(new InternalForce(0, 0, 0, 0, my, 0));
			reinfSection = section.ReinfSection;
			creator = rect;
			return new ConcreteCalcManagerEC2(project.ConcreteSetup, null, null, new SectionSelection(project.Sections, null), project.ProjectResults, project.ProjectData, project.ProjectDataConcrete, null, designAvailable, false, false, false);
		}
	}
}

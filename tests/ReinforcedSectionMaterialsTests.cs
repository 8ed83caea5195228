using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using Xunit;

namespace Tests
{
	public class ReinforcedSectionMaterialsTests
	{
		// The materials a single check's reinforced section uses, as the material report and the
		// project's material cleaning read them: the section's concrete, the longitudinal bars' own
		// steel, which the upper and lower bars share, and the stirrups' steel, each listed once.
		[Fact]
		public void UsedMaterialsListTheConcreteAndTheBarsSteelOnce()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var barSteel = new GALVENO.StructModel.Libraries.Material.ECEN.MatReinforcementECEN { Id = 1000, Name = "B500A" };
			var rect = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 2, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = barSteel, StirrupMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(rect.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			rect.CreateReinforcement(project.ConcreteSetup, true);

			var used = section.ReinfSection.GetUsedReinfSectionMaterialList();

			Assert.Contains(section.ReinfSection.CrossSection.Components.Items[0].Material, used);
			Assert.Contains(project.ProjectDataConcrete.DefaultReinforcementMaterial, used);
			Assert.Equal(new[] { "C30/37", "B500A", "B 500B" }, used.Select(m => m.Name));
			Assert.Equal(used.Count, used.Distinct().Count());
		}

		// A two-way slab has no cross-section: its concrete is the slab's own, and is used all the same.
		[Fact]
		public void UsedMaterialsListASlabsConcrete()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var slab = new ReinfSection2D(project.ProjectDataConcrete.DefaultConcreteMaterial) { SlabThickness = 0.25 };

			Assert.Contains(project.ProjectDataConcrete.DefaultConcreteMaterial, slab.GetUsedReinfSectionMaterialList());
		}
	}
}

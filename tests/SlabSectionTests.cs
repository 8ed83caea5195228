using System;
using System.IO;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Libraries.Material.ECEN;
using Xunit;

namespace Tests
{
	public class SlabSectionTests
	{
		// A single-check project whose section is a slab reinforced in two directions (the section
		// the program makes with the project's default concrete) is saved and opened again: the
		// section comes back as a slab, with its thickness and concrete, and its layer with its
		// bars' area on a metre and their angle.
		[Fact]
		public void SlabSectionIsSavedAndOpenedAgain()
		{
			var factory = new SingleCheckModelFactory(null);
			var project = (SingleCheckProject)factory.CreateNewModel(null);
			var section = (SectionBase)project.Sections.Single();
			var reinforced = new ReinfSection2D(project.ProjectDataConcrete.DefaultConcreteMaterial) { SlabThickness = 0.25 };
			reinforced.LongReinf.Groups.Add(new ReinfBarsGroupUniformTwoWaySlab(null, 0.012, null, reinforced, 1, 0.15, Math.PI / 2, GALVENO.Services.Concrete.SectionModel.ReinforcementAttribute.ReinforcementSecondVert, TypeFirstBarEdgeDist.FromBarsDistance, 0.05));
			section.ReinfSection = reinforced;
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".norrivio");
			try
			{
				project.SaveProject(file, true, true);
				var opened = (SingleCheckProject)factory.ReadModelFromFile(file);

				var slab = Assert.IsAssignableFrom<IReinforcedSection2D>(opened.Sections.Single().ReinfSection);
				Assert.True(slab.TwoWaySlabSection());
				Assert.Null(slab.CrossSection);
				Assert.Equal(0.25, slab.SlabThickness, 12);
				Assert.Equal(30e6, ((MatConcreteECEN)slab.Material).Fck);
				var layer = Assert.IsType<ReinfBarsGroupUniformTwoWaySlab>(Assert.Single(slab.LongReinf.Groups));
				Assert.Equal(Math.PI * 0.012 * 0.012 / 4 / 0.15, layer.AsLayer, 12);
				Assert.Equal(Math.PI / 2, layer.LayerAngle, 12);
			}
			finally
			{
				File.Delete(file);
			}
		}

		// A copy of a slab's section (as a section is copied, or turned to a check direction) is
		// still a slab of the same thickness and concrete, not a member's section without a
		// cross-section; its layers stay slab layers with their bars' distance and angle.
		[Fact]
		public void CopyOfASlabSectionIsASlab()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var slab = new ReinfSection2D(project.ProjectDataConcrete.DefaultConcreteMaterial) { SlabThickness = 0.3, Name = "R 2" };
			slab.LongReinf.Groups.Add(new ReinfBarsGroupUniformTwoWaySlab(null, 0.012, null, slab, 1, 0.15, Math.PI / 2, GALVENO.Services.Concrete.SectionModel.ReinforcementAttribute.ReinforcementSecondVert, TypeFirstBarEdgeDist.FromBarsDistance, 0.05));

			var copy = Assert.IsType<ReinfSection2D>(slab.CloneReinfSectionInAngle(Math.PI / 4, true));

			Assert.True(copy.TwoWaySlabSection());
			Assert.Equal(0.3, copy.SlabThickness, 12);
			Assert.Same(slab.Material, copy.Material);
			Assert.Equal("R 2", copy.Name);
			var layer = Assert.IsType<ReinfBarsGroupUniformTwoWaySlab>(Assert.Single(slab.Clone().LongReinf.Groups));
			Assert.Equal(0.15, layer.BarsDistance);
			Assert.Equal(Math.PI / 2, layer.LayerAngle);
		}
	}
}

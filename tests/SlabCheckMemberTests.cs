using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Results.Checks;
using GALVENO.ServiceOnePresentation;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel;
using Xunit;

namespace Tests
{
	public class SlabCheckMemberTests
	{
		// The steel check lists a slab member as "S" and its id, with the check results the
		// calculators hand it: one a calculator, the first it gives, until the list is cleared.
		[Fact]
		public void SlabMemberKeepsTheFirstResultOfEachCalculator()
		{
			var model = new StructuralModel();
			var member = new Member1D();
			model.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D());
			model.ContainerStorage.GetContainer<IMember1D>().Add(member);
			var view = new Member2DViewModel(new ServiceInputData { StructuralModel = model }, new SelectedBeamCheck { Beam = member });
			Guid steel = Guid.NewGuid();
			var first = new Utilization { CheckValue = 0.8, CalculatorId = steel };
			var again = new Utilization { CheckValue = 1.2, CalculatorId = steel };
			var other = new Utilization { CheckValue = 0.5, CalculatorId = Guid.NewGuid() };

			view.AddCheckResults(first);
			view.AddCheckResults(again);
			view.AddCheckResults(other);

			Assert.Equal("S" + member.Id, view.Description);
			Assert.Equal(new IResultCheckBase[] { first, other }, view.CheckResultsInfo.Cast<IResultCheckBase>());
			view.ClearCheckResults();
			view.AddCheckResults(again);
			Assert.Equal(new IResultCheckBase[] { again }, view.CheckResultsInfo.Cast<IResultCheckBase>());
		}

		// A section chosen for a beam whose elements have no section yet goes on all of them.
		[Fact]
		public void SectionIsSetOnABeamWithoutSections()
		{
			var member = new Member1D();
			member.Elements1D.Add(new Element1D());
			member.Elements1D.Add(new Element1D());
			var section = new CrossSection { Id = 1, Name = "IPE 200" };

			new SelectedBeamCheck { Beam = member }.CrossSection = section;

			Assert.All(member.Elements1D, e => Assert.Same(section, e.CrossSectionEnd));
		}

		// The list of sections shows each section's worst member: counted again without the member
		// of 0.9, the section whose remaining member has 0 shows no worst member, not the former.
		[Fact]
		public void SectionCountedAgainForgetsItsFormerWorstMember()
		{
			var model = new StructuralModel();
			var section = new CrossSection { Id = 1, Name = "RECT 200x100" };
			var outline = new PolyLine2D(new Polygon2D(new[] { new Point(-0.1, -0.05), new Point(0.1, -0.05), new Point(0.1, 0.05), new Point(-0.1, 0.05) }));
			outline.Close();
			section.Components.Add(new CssComponent(new Region2D(outline), new MatSteelECEN { Name = "S 355", UnitMass = 7850 }));
			IMember1DViewModel worst = Beam(section, 0.9), other = Beam(section, 0);

			var row = new CSSInProjectViewModel(model.ContainerStorage, section, new List<IMember1DViewModel> { worst, other });
			Assert.Equal(0.9, row.CSSCheckValue, 9);
			row.CalcValues(model.ContainerStorage, new List<IMember1DViewModel> { other });

			Assert.Equal(0, row.CSSCheckValue, 9);
			Assert.False(row.CSSIsCalculated);
		}

		private static IMember1DViewModel Beam(ICrossSection section, double checkValue)
		{
			var member = new Member1D();
			member.Elements1D.Add(new Element1D { Segment = new LineSegment3D(new Point3D(0, 0, 0), new Point3D(3, 0, 0)), CrossSectionBegin = section, CrossSectionEnd = section });
			return new MemberRow { BeamCheck = new SelectedBeamCheck { Beam = member, Results = new Utilization { CheckValue = checkValue } } };
		}

		private sealed class MemberRow : IMember1DViewModel
		{
			public ISelectedBeamCheck BeamCheck { get; set; }
		}

		private sealed class Utilization : IResultCheckBase
		{
			public double CheckValue { get; set; }

			public double LimitCheckValue => 1;

			public CheckResult Result => CheckValue <= LimitCheckValue ? CheckResult.Ok : CheckResult.Fail;

			public Guid CalculatorId { get; set; }

			public GALVENO.Services.NonConformity.INonConformityInSection NonConformityInSection => null;

			public GALVENO.Results.Checks.CalculationType Check => GALVENO.Results.Checks.CalculationType.None;
		}
	}
}

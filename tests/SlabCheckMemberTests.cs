using System;
using System.Linq;
using GALVENO.Results.Checks;
using GALVENO.ServiceOnePresentation;
using GALVENO.Services.Common;
using GALVENO.StructModel;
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

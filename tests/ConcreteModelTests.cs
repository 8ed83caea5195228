using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation;
using Xunit;

namespace Tests
{
	public class ConcreteModelTests
	{
		// The loads grid of a staged section shows one row a ultimate combination; ticking the
		// stress limitation in a row sets it on the section's loads for that combination only.
		[Fact]
		public void StressLimitationChosenInALoadRowIsKeptForItsCombinationOnly()
		{
			var loads = new InputLoadsStagedSectionExtreme { UseFundamental = true };
			var fundamental = new CheckLimitationStageVM(loads, CombinationType.Fundamental);
			var accidental = new CheckLimitationStageVM(loads, CombinationType.Accidental);

			Assert.True(fundamental.Use);
			Assert.False(accidental.Use);
			Assert.False(fundamental.CheckLimitation);

			fundamental.CheckLimitation = true;
			accidental.CheckLimitation = false;

			Assert.Equal(CheckLimitation.Yes, loads.CheckLimitationFundamental);
			Assert.Equal(CheckLimitation.No, loads.CheckLimitationAccidental);
			Assert.True(new CheckLimitationStageVM(loads, CombinationType.Fundamental).CheckLimitation);
		}

		// A standard extreme's limitation rows edit the crack limitation its check reads.
		[Fact]
		public void StressLimitationChosenForAnExtremeIsKeptInItsSetup()
		{
			var extreme = new StandardSectionExtreme(null);
			new CheckLimitationVM(extreme.LoadingInSection, CombinationType.Fundamental).CheckLimitation = true;
			new CheckLimitationVM(extreme.LoadingInSection, CombinationType.Accidental).CheckLimitation = false;

			Assert.Equal(CheckLimitation.Yes, extreme.Setup.CrackLimitationLocationULS);
			Assert.Equal(CheckLimitation.No, extreme.Setup.CrackLimitationLocationULSAcc);
		}
	}
}

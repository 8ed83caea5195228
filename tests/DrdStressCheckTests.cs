using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using Xunit;

namespace Tests
{
	public class DrdStressCheckTests
	{
		// The service hands the stress limitation results to the editor as bytes: the extreme
		// (held as the base check) comes back as the concrete check it is, with its stress, limit,
		// SLS model and wall, and the reinforcement part keeps its bar.
		[Fact]
		public void StressCheckReachesTheEditorAsItsKind()
		{
			var concrete = new ConcreteStressCheckResDataOneCheck { Id = 1, CheckValue = 0.9, CalculatedValue = -18e6, LimitationValue = -20e6, ModelType = "Short", WsGeomDataId = 7 };
			var results = CheckResultsData.Default;
			results.Stress[2] = new StressCheckResData
			{
				Id = 2, Extreme = concrete, AnyCheckCombination = true,
				Concrete = new ConcreteStressCheckResData { Extreme = concrete },
				Reinforcement = new ReinforcementStressCheckResData { Extreme = new ReinforcementStressCheckResDataOneCheck { CalculatedValue = 300e6, WsReinfDataUniqueId = 11 } },
			};

			var read = DataSerializer<CheckResultsData>.ReadBIN(DataSerializer<CheckResultsData>.WriteBIN(results)).Stress[2];

			var extreme = Assert.IsType<ConcreteStressCheckResDataOneCheck>(read.Extreme);
			Assert.Equal(-18e6, extreme.CalculatedValue);
			Assert.Equal("Short", read.Concrete.Extreme.ModelType);
			Assert.Equal(7, read.Concrete.Extreme.WsGeomDataId);
			Assert.Equal(11, read.Reinforcement.Extreme.WsReinfDataUniqueId);
		}
	}
}

using AnalysisModel;
using AnalysisModelCreatorConnection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests
{
	public class CodeBridgeTests
	{
		// The Canadian rules read a bolt's grade and the mesh setup's code values: resistances scale with
		// the bolted region's factor 0.80, the preload with the grade's factor, the weld limit with the
		// setup's fillet weld factor, the dowel moment with the setup's omega.
		[Fact]
		public void CanadianBridgeTakesTheSetupAndTheBoltGrade()
		{
			var setup = new MeshSetup { FilletWelds = 0.9, DissZoneOmegaMat = 1.1 };
			ICodeBridge bridge = new CodeBridgeCAN(setup);
			var bolt = new BoltData
			{
				Diameter = 0.02,
				EffectiveArea = 2.45E-4,
				BoltGrade = new MaterialBoltGrade { GradeName = "10.9", Fu = 1.0E9 },
			};
			var weld = new WeldData { Weld = new Weld { Material = new MaterialSteel { fu = 4.5E8 } } };

			Assert.Equal(0.75 * 0.80 * 2.45E-4 * 1.0E9, bridge.BoltTensionResistance(bolt), 3);
			Assert.Equal(0.53 * 0.92 * 2.45E-4 * 1.0E9, bridge.BoltPreloadForce(bolt, 0.3), 3);
			Assert.Equal(3 * 0.80 * 0.02 * 0.01 * 4.5E8, bridge.BoltBearingResistance(bolt, 4.5E8, 0.01), 3);
			Assert.Equal(0.67 * 4.5E8 * 0.9, bridge.WeldSigmaLimit(weld), 3);
			Assert.Equal(1.1 * 3.55E8 * 0.008 / 6, bridge.Mrd(3.55E8, 0.2), 3);
		}

		// With the dissipative zones' stress check on, the weld's strain limit follows the steel to weld
		// strength ratio instead of the fixed 1.6.
		[Fact]
		public void CanadianWeldLimitFollowsTheDissipativeZoneCheck()
		{
			var setup = new MeshSetup { DissZoneStressCheck = false };
			var bridge = new CodeBridgeCAN(setup);
			Assert.Equal(1.6, bridge.WsMax(3.55E8, 0.01, 4.0E8, 4.9E8, 4.9E8, 1.25));

			setup.DissZoneStressCheck = true;
			Assert.Equal(1.4144271570014144 * (4.9E8 / 4.2E8), bridge.WsMax(3.55E8, 0.01, 4.0E8, 4.9E8, 4.2E8, 1.25), 9);
		}
	}
}

using System;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using Xunit;

namespace Tests
{
	public class ResourcesTests
	{
		// The cost estimation log reads its texts from the part's resources; their .resx files
		// are not in the tree, so each text comes back as its resource key, and nothing throws.
		[Fact]
		public void CostEstimationLogGivesResourceKeysWhenTheResourcesAreAbsent()
		{
			var logger = new CostEstimationLogger();
			logger.AppendError(7, "P1", CostEstimationPart.Plate, CostEstimationErrorType.Material);
			logger.AppendError(7, "P2", CostEstimationPart.Bolt, CostEstimationErrorType.UnitCost);
			Assert.Equal("\t Plate P1: CostEstimationInfoMsgMaterialMissingCostEstimationInfoMsgUnitCostMissing" + Environment.NewLine, logger.GetErrorLog());
		}
	}
}

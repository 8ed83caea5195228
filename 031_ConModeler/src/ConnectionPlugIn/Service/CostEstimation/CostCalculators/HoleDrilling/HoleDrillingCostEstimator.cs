/*
 * Prices hole drilling as a share of the bolt cost and adds it to the total.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.HoleDrilling
{
	public class HoleDrillingCostEstimator : ICostEstimator
	{
		private CI.ApplicationSettings.Cost.ICostSettings costSettings;
		public HoleDrillingCostEstimator(CI.ApplicationSettings.Cost.ICostSettings costSettings)
		{
			this.costSettings = costSettings;
		}

		public void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
		{
			// BoltCosts must already be filled, so the bolt estimator has to run first.
			double totalBoltCost = costEstimationResults.BoltCosts.Sum(b => b.Cost);

			// The setting is used as a plain factor, so 0.05 with bolts totaling 200 gives 10.
			costEstimationResults.HoleDrillingCost = totalBoltCost * this.costSettings.HoleDrillCostEstimationPercentage;
		}

		public void UpdateTotalCost(CostEstimationResults costEstimationResults)
		{
			// Like the other estimators, this adds to the running total on each call.
			costEstimationResults.TotalEstimatedCost += costEstimationResults.HoleDrillingCost;
		}
	}
}

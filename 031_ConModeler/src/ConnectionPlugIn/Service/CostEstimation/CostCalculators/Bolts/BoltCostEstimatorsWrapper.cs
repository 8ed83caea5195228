/*
 * Fills the bolt cost list by pairing each connector of the model with its grip length and running
 * a BoltCostEstimator on it, then adds the bolt total to the overall cost.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Bolts
{
	public class BoltCostEstimatorsWrapper : ICostEstimator
	{
		private IConnectionModel connectionModel;

		public BoltCostEstimatorsWrapper(IConnectionModel connectionModel)
		{
			this.connectionModel = connectionModel;
		}

		public void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
		{
			// The list is replaced on every run, so earlier bolt results are dropped, and
			// HoleDrillingCostEstimator reads this list afterwards.
			costEstimationResults.BoltCosts = new List<CostEstimationItemBolt>();

			IDictionary<int, double> boltConnectorGripLengths = ConModeler.ConnectionPlugIn.CheckBoltHelper.GetConnectorGripLengths(ConModeler.ConnectionPlugIn.CheckBoltHelper.GetAllBoltConnectorGrids(this.connectionModel));

			foreach (var bolt in this.connectionModel.AllConnectors.Values)
			{
				if (bolt == null)
				{
					// Null connectors are all logged under id 0 with an empty name, so the logger
					// folds them into one entry.
					costEstimationLogger.AppendError(0, "", CostEstimationPart.Bolt, CostEstimationErrorType.Object);
					continue;
				}

				double gripLength;
				// A connector with no grip length entry is skipped without any logged error.
				if (boltConnectorGripLengths.TryGetValue(bolt.UniqueId, out gripLength))
				{
					IItemCostEstimator boltCostEstimator = new BoltCostEstimator(bolt, gripLength, unitCostService, elementWeightService, costEstimationLogger);
					costEstimationResults.BoltCosts.Add((CostEstimationItemBolt)boltCostEstimator.GetResults());
				}

			}
		}

		public void UpdateTotalCost(CostEstimationResults costEstimationResults)
		{
			// This adds rather than assigns, so each call counts the bolts again.
			costEstimationResults.TotalEstimatedCost += costEstimationResults.BoltCosts.Sum(b => b.Cost);
		}
	}
}

/*
 * Builds one bolt's cost line from a unit cost and a weight that injected services supply, and
 * logs a geometry error when the weight comes back zero. The weight service gets the grip length
 * that was fixed at construction for this bolt.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Bolts
{
	public class BoltCostEstimator : IItemCostEstimator
	{
		private IConnector bolt;
		private double gripLength;
		private IUnitCostService unitCostService;
		private IElementWeightService elementWeightService;
		private ICostEstimationLogger costEstimationLogger;

		public BoltCostEstimator(IConnector bolt, double gripLength, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
		{
			this.bolt = bolt;
			this.gripLength = gripLength;
			this.unitCostService = unitCostService;
			this.elementWeightService = elementWeightService;
			this.costEstimationLogger = costEstimationLogger;
		}

		/// <summary>
		/// Cost is unit cost times weight, so 2.5 per unit and 4 units give 10. Each getter is
		/// called twice here, but the logger keeps one Geometry entry per bolt id, so a zero weight
		/// is logged once.
		/// </summary>
		public ICostEstimationItemBase GetResults()
		{
			return new CostEstimationItemBolt()
			{
				UniqueId = bolt.UniqueId,
				Name = bolt.Properties.BoltAssemblyName,
				UnitCost = this.GetUnitCost(),
				TotalWeight = this.GetWeight(),
				Cost = this.GetUnitCost() * this.GetWeight(),
			};
		}

		public double GetUnitCost()
		{
			return this.unitCostService.GetConnectorUnitCost(this.bolt);
		}
		public double GetWeight()
		{
			var weight = elementWeightService.CalculateConnectorWeight(this.bolt, this.gripLength);
			if (weight == 0)
			{
				costEstimationLogger.AppendError(this.bolt.UniqueId, this.bolt.Name, CostEstimationPart.Bolt, CostEstimationErrorType.Geometry);
			}

			return weight;
		}
	}
}

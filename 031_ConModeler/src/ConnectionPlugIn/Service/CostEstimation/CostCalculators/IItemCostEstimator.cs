/*
 * Exposes what one item's estimate yields: a results item, a unit cost and a weight, both doubles.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
    public interface IItemCostEstimator
    {
        ICostEstimationItemBase GetResults();

        double GetUnitCost();

        double GetWeight();
    }
}

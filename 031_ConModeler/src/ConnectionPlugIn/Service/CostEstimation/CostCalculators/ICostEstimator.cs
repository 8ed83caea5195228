/*
 * Declares an internal cost estimator that works on a CostEstimationResults object. EstimateCost
 * receives that object together with services for unit cost, element weight and error logging;
 * UpdateTotalCost takes the same results type alone.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
    internal interface ICostEstimator
    {
        void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger);

        void UpdateTotalCost(CostEstimationResults costEstimationResults);
    }
}

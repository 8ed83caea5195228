/*
 * Builds the weld section of the cost results. Every weld in the connection model is sorted into
 * the butt or fillet list by its type and priced by a per-weld estimator. UpdateTotalCost then
 * adds both lists' cost sums to the running total. The cost settings go only to butt welds, which
 * need them to choose the bevel shape.
 */
using CI.ApplicationSettings.Cost;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds
{
  public class WeldCostEstimatorsWrapper : ICostEstimator
  {
    private IConnectionModel connectionModel;
    private ICostSettings costSettings;

    public WeldCostEstimatorsWrapper(IConnectionModel connectionModel, ICostSettings costSettings)
    {
      this.connectionModel = connectionModel;
      this.costSettings = costSettings;
    }

    public void EstimateCost(
      CostEstimationResults costEstimationResults,
      IUnitCostService unitCostService,
      IElementWeightService elementWeightService,
      ICostEstimationLogger costEstimationLogger)
    {
      // Both lists are recreated on every call, so results from an earlier run are dropped rather
      // than appended to.
      costEstimationResults.ButtWeldCosts = new List<CostEstimationItemWeld>();
      costEstimationResults.FilletWeldCosts = new List<CostEstimationItemWeld>();
      foreach (IWeld weld in (IEnumerable<IWeld>) this.connectionModel.Welds.Values)
      {
        // A null entry is logged as an object error with id 0 and an empty name, and it adds
        // nothing to either list.
        if (weld == null)
          costEstimationLogger.AppendError(0, "", CostEstimationPart.Weld, CostEstimationErrorType.Object);
        else if (weld.WeldType == SyneLin.Connections.Data.WeldTypeCode.ButtDouble)
        {
          IItemCostEstimator itemCostEstimator = new ButtWeldCostEstimator(weld, this.costSettings, unitCostService, elementWeightService, costEstimationLogger);
          // The cast holds because both weld estimators build a CostEstimationItemWeld.
          costEstimationResults.ButtWeldCosts.Add((CostEstimationItemWeld) itemCostEstimator.GetResults());
        }
        else
        {
          IItemCostEstimator itemCostEstimator = new FilletWeldCostEstimator(weld, unitCostService, elementWeightService, costEstimationLogger);
          costEstimationResults.FilletWeldCosts.Add((CostEstimationItemWeld) itemCostEstimator.GetResults());
        }
      }
    }

    /// <summary>
    /// Relies on EstimateCost having created both lists. The sums are added to whatever total the
    /// earlier estimators have already accumulated.
    /// </summary>
    public void UpdateTotalCost(CostEstimationResults costEstimationResults) => costEstimationResults.TotalEstimatedCost += costEstimationResults.FilletWeldCosts.Sum<CostEstimationItemWeld>(b => b.Cost) + costEstimationResults.ButtWeldCosts.Sum<CostEstimationItemWeld>(b => b.Cost);
  }
}

/*
 * Prices one fillet weld. The unit cost comes from the fillet price table keyed by weld size, and
 * the weight comes from the fillet cross-section. The returned weld item reports the size as
 * throat thickness, along with a derived leg size and a cost equal to unit cost times weight.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;
using System;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds
{
  public class FilletWeldCostEstimator : IItemCostEstimator
  {
    private IWeld weld;
    private IUnitCostService unitCostService;
    private IElementWeightService elementWeightService;
    private ICostEstimationLogger costEstimationLogger;

    public FilletWeldCostEstimator(
      IWeld weld,
      IUnitCostService unitCostService,
      IElementWeightService elementWeightService,
      ICostEstimationLogger costEstimationLogger)
    {
      this.weld = weld;
      this.unitCostService = unitCostService;
      this.elementWeightService = elementWeightService;
      this.costEstimationLogger = costEstimationLogger;
    }

    public ICostEstimationItemBase GetResults()
    {
      double unitCost = this.GetUnitCost();
      double weight = this.GetWeight();
      return new CostEstimationItemWeld()
      {
        UniqueId = this.weld.UniqueId,
        WeldType = this.weld.WeldType,
        ThroatThickness = this.weld.Size,
        LegSize = this.weld.Size * Math.Sqrt(2.0),
        UnitCost = unitCost,
        TotalWeight = weight,
        Cost = unitCost * weight
      };
    }

    public double GetUnitCost() => this.unitCostService.GetFilletWeldUnitCost(this.weld);

    public double GetWeight()
    {
      double weldWeight = this.elementWeightService.CalculateFilletWeldWeight(this.weld);
      // A zero weight, such as from a zero-length line or a zero size, is logged as a weld
      // geometry error. The zero is still returned, so the cost becomes zero.
      if (weldWeight == 0.0)
        this.costEstimationLogger.AppendError(this.weld.UniqueId, this.weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
      return weldWeight;
    }
  }
}

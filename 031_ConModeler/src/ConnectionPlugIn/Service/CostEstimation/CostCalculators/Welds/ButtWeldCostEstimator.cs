/*
 * Prices one weld as a butt weld. GetResults first stores the thickness of the part the weld
 * attaches to. It then takes the unit cost from the butt-weld price table and the weight from a
 * bevel or fillet cross-section, and returns a weld item whose cost is unit cost times weight. The
 * cost settings decide between single and double bevel, and the logger receives a geometry error
 * whenever the chosen weight is zero.
 */
using CI.ApplicationSettings.Cost;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds
{
  public class ButtWeldCostEstimator : IItemCostEstimator
  {
    private IWeld weld;
    private ICostSettings costSettings;
    private IUnitCostService unitCostService;
    private IElementWeightService elementWeightService;
    private ICostEstimationLogger costEstimationLogger;

    public ButtWeldCostEstimator(
      IWeld weld,
      ICostSettings costSettings,
      IUnitCostService unitCostService,
      IElementWeightService elementWeightService,
      ICostEstimationLogger costEstimationLogger)
    {
      this.weld = weld;
      this.costSettings = costSettings;
      this.unitCostService = unitCostService;
      this.elementWeightService = elementWeightService;
      this.costEstimationLogger = costEstimationLogger;
    }

    /// <summary>
    /// Stays at the double default of zero until GetResults assigns it, so GetWeight called on its
    /// own sees a zero thickness.
    /// </summary>
    private double plateTh { get; set; }

    public ICostEstimationItemBase GetResults()
    {
      // This must be set before GetWeight below, because GetWeight reads plateTh.
      this.plateTh = CostEstimationUtil.GetWeldConnectedPartThickness(this.weld);
      double unitCost = this.GetUnitCost();
      double weight = this.GetWeight();
      return new CostEstimationItemWeld()
      {
        UniqueId = this.weld.UniqueId,
        WeldType = this.weld.WeldType,
        PlateThickness = this.plateTh,
        UnitCost = unitCost,
        TotalWeight = weight,
        Cost = unitCost * weight
      };
    }

    public double GetUnitCost() => this.unitCostService.GetButtWeldUnitCost(this.weld);

    public double GetWeight()
    {
      // Only double butt welds use the bevel formulas; any other weld type is weighed as a fillet
      // weld from its size.
      if (this.weld.WeldType == WeldTypeCode.ButtDouble)
      {
        // Double bevel applies only when the setting is on and the thickness is strictly above the
        // lower limit. For example, with a limit of 0.015, a 0.02 plate takes the double-bevel
        // area 0.35·t², while a 0.015 plate falls through to the single-bevel area 0.6·t².
        if (this.costSettings.AssumeDoubleBevelWeldsForThickPlates && this.plateTh > this.costSettings.ButtWeldPlateThicknessLowerLimit)
        {
          double weldWeight = this.elementWeightService.CalculateDoubleBevelWeldWeight(this.weld, this.plateTh);
          if (weldWeight == 0.0)
            this.costEstimationLogger.AppendError(this.weld.UniqueId, this.weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
          return weldWeight;
        }
        double weldWeight1 = this.elementWeightService.CalculateBevelWeldWeight(this.weld, this.plateTh);
        if (weldWeight1 == 0.0)
          this.costEstimationLogger.AppendError(this.weld.UniqueId, this.weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
        return weldWeight1;
      }
      double weldWeight2 = this.elementWeightService.CalculateFilletWeldWeight(this.weld);
      if (weldWeight2 == 0.0)
        this.costEstimationLogger.AppendError(this.weld.UniqueId, this.weld.Name, CostEstimationPart.Weld, CostEstimationErrorType.Geometry);
      return weldWeight2;
    }
  }
}

/*
 * Prices one steel plate. The unit cost comes from the plate's material name through the unit-cost
 * service, and the weight comes from the weight service. The returned steel item carries a cost
 * equal to unit cost times weight.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates
{
  public class PlateCostEstimator : IItemCostEstimator
  {
    private IPlate plate;
    private IUnitCostService unitCostService;
    private IElementWeightService elementWeightService;
    private ICostEstimationLogger costEstimationLogger;

    public PlateCostEstimator(
      IPlate plate,
      IUnitCostService unitCostService,
      IElementWeightService elementWeightService,
      ICostEstimationLogger costEstimationLogger)
    {
      this.plate = plate;
      this.unitCostService = unitCostService;
      this.elementWeightService = elementWeightService;
      this.costEstimationLogger = costEstimationLogger;
    }

    /// <summary>
    /// Name holds the material name rather than the plate's own name; the plate's name goes only
    /// into the error log entries.
    /// </summary>
    public ICostEstimationItemBase GetResults() => new CostEstimationItemSteel()
    {
      UniqueId = this.plate.UniqueId,
      Name = this.plate.Material.Name,
      UnitCost = this.GetUnitCost(),
      TotalWeight = this.GetWeight(),
      Cost = this.GetUnitCost() * this.GetWeight()
    };

    public double GetUnitCost() => this.unitCostService.GetSteelUnitCost(this.plate);

    /// <summary>
    /// A failed calculation or a zero weight is logged as a plate geometry error but not thrown.
    /// The weight, then zero, is still returned, so that plate's cost comes out as zero.
    /// </summary>
    public double GetWeight()
    {
      double weight;
      if (!this.elementWeightService.CalculateSteelPlateWeight(this.plate, out weight) || weight == 0.0)
        this.costEstimationLogger.AppendError(this.plate.UniqueId, this.plate.Name, CostEstimationPart.Plate, CostEstimationErrorType.Geometry);
      return weight;
    }
  }
}

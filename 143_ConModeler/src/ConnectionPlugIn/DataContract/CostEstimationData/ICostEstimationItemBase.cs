/*
 * Common fields of a cost estimation item: id, unit cost, cost, total weight and name.
 */
namespace ConModeler.ConnectionPlugIn.DataContract.CostEstimationData
{
    public interface ICostEstimationItemBase
    {
        int UniqueId { get; set; }
        double UnitCost { get; set; }
        double Cost { get; set; }
        double TotalWeight { get; set; }
        string Name { get; set; }
    }
}

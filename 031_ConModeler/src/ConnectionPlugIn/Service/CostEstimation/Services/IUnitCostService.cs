using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    /// <summary>
    /// Unit prices per element kind; combined with IElementWeightService weights to give cost.
    /// </summary>
    public interface IUnitCostService
    {
        /// <summary>
        /// Get unit cost for steel plates.
        /// </summary>
        double GetSteelUnitCost(IPlate plate);

        /// <summary>
        /// Get unit cost for anchor bolts.
        /// </summary>
        double GetConnectorUnitCost(IConnector connector);

        /// <summary>
        /// Get unit cost for weld butt.
        /// </summary>
        double GetButtWeldUnitCost(IWeld weld);

        /// <summary>
        /// Get unit cost for weld fillet.
        /// </summary>
        double GetFilletWeldUnitCost(IWeld weld);
    }
}

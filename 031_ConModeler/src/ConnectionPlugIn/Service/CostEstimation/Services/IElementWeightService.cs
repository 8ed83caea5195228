using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    /// <summary>
    /// Weights of connection elements used to turn unit costs into cost.
    /// </summary>
    public interface IElementWeightService
    {
        /// <summary>
        /// Calculates the weight of a steel plate/profile based on its geometry and material properties.
        /// 
        /// return false and weight = 0 if weight unable to determine i.e. volume -> 0 or density -> 0
        /// </summary>
        bool CalculateSteelPlateWeight(IPlate plate, out double weight);

        /// <summary>
        /// Calculates the weight of an anchor bolt based on its variation and size.
        /// </summary>
        double CalculateConnectorWeight(IConnector connector, double gripLength);

        /// <summary>
        /// Calculates the weight of a butt weld based on its size and material properties.
        /// </summary>
        double CalculateBevelWeldWeight(IWeld weld, double plateTh);
        /// <summary>
        /// Double-sided variant of the bevel weld weight, using the same plate thickness input.
        /// </summary>
        double CalculateDoubleBevelWeldWeight(IWeld weld, double plateTh);
        /// <summary>
        /// Calculates the weight of a fillet weld based on its size and material properties.
        /// </summary>
        double CalculateFilletWeldWeight(IWeld weld);
    }
}

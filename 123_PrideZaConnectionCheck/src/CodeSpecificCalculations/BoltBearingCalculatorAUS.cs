using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
    /// <summary>
    /// Provides AUS-specific methods for calculation of the bolt/anchor bearing distance.
    /// </summary>
    public class BoltBearingCalculatorAUS : BoltBearingCalculatorBase, IBoltBearingDistancesCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoltBearingCalculatorAUS" /> class.
        /// </summary>
        public BoltBearingCalculatorAUS()
            : base()
        {
            // Relative to AISC, half a bolt diameter is added back, for example 40 - 11 + 10 = 39
            // mm for a 20 mm bolt in a 22 mm bore.
            this.boltEdgeDistanceModifier = (edgeDistance, connector) => edgeDistance - (connector.Properties.BoreHole / 2) + (connector.Properties.Diameter / 2);
            // For example 66 - 22 + 10 = 54 mm for a 20 mm bolt in a 22 mm bore.
            this.boltInterDistanceModifier = (interDistance, connector) => interDistance - connector.Properties.BoreHole + (connector.Properties.Diameter / 2);
        }
    }
}

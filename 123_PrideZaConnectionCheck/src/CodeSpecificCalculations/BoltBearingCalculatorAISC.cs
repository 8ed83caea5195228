using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
    /// <summary>
    /// Provides AISC360-16-specific methods for calculation of the bolt/anchor bearing distance.
    /// </summary>
    public class BoltBearingCalculatorAISC : BoltBearingCalculatorBase, IBoltBearingDistancesCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoltBearingCalculatorAISC" /> class.
        /// </summary>
        public BoltBearingCalculatorAISC()
            : base()
        {
            // The distance becomes the clear distance to the hole edge, for example 40 mm with a
            // 22 mm bore gives 29 mm.
            this.boltEdgeDistanceModifier = (edgeDistance, connector) => edgeDistance - (connector.Properties.BoreHole / 2);
            // Subtracting a whole bore gives the clear distance between adjacent holes, for
            // example 66 mm with a 22 mm bore gives 44 mm.
            this.boltInterDistanceModifier = (interDistance, connector) => interDistance - connector.Properties.BoreHole;
        }
    }
}

using CI.Geometry2D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
    /// <summary>
    /// Constants and parameters for bearing calculation based on EN code
    /// </summary>
    public class BearingCalculationConstraintsEN
    {
        /// <summary>
        /// Plain settings holder; no values or units are given here, so callers must supply them.
        /// </summary>
        public double LimitAngleE1 { get; set; }

        public double LimitAngleE2 { get; set; }

        public double LimitDistance { get; set; }
    }
}

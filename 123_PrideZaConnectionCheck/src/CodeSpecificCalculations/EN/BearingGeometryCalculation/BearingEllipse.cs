using System;
using System.Linq;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
    /// <summary>
    /// Helper class for bearing ellipse calculations
    /// </summary>
    class BearingEllipse
    {
        /// <summary>
        /// The formula is symmetric in the two axes, so nothing requires the major value to be
        /// larger.
        /// </summary>
        public double MinorSemiAxisLength { get; set; }
        /// <summary>
        /// At theta 0 this returns the major semi axis, and at π/2 the minor one; theta is in
        /// radians.
        /// </summary>
        public double MayorSemiAxisLength { get; set; }

        /// <summary>
        /// Calculates the distance of a point on the edge of the bearing ellipse from the center
        /// </summary>
        public double GetDistanceToPointOnEllipse(double theta)
        {
            // Based on the parametric equation of an ellipse
            return Math.Sqrt(
                MayorSemiAxisLength.Squared() * Math.Cos(theta).Squared() +
                MinorSemiAxisLength.Squared() * Math.Sin(theta).Squared());
        }
    }
}

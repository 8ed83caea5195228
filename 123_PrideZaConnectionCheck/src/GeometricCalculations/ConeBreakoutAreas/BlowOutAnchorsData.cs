/*
 * Holds one blow-out result for a load case: its area, the anchor IDs involved and their count,
 * force, spacing, BlowOutC1, BlowOutC2 and BlowOutEccN, with no logic.
 */
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas
{
    public class BlowOutAnchorsData
    {
        public double BlowOutArea { get; set; }

        public IList<int> ListOfBlowOutAnchorIDs { get; set; }
        /// <summary>
        /// Set separately from the ID list; nothing here keeps it equal to that list's length.
        /// </summary>
        public int BlowOutCriticalAnchorsCount { get; set; }
        public double BlowOutForce { get; set; }

        public double BlowOutSpacing { get; set; }

        public double BlowOutC1 { get; set; }

        public double BlowOutC2 { get; set; }

        public double BlowOutEccN { get; set; }

        public int LoadCaseId { get; set; }
    }
}

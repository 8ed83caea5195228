/*
 * Supplies IS detailing limits through IDetailingConstraints. The bolt edge distance and the hole
 * size are based on the connector bore hole rather than the diameter, and a fixed bolt-to-bolt
 * coefficient is added. The minimum fillet weld leg is read from a thickness table, while the
 * maximum leg and the minimum length set no limit.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.Detailing;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.IS
{
    public class DetailingConstraintsIS : IDetailingConstraints
    {
        public double GetMinBolt2PlateEdgeDistance(BoltDetailingData boltDetailingData)
        {
            // For a 0.022 bore hole this gives 1.5 × 0.022 = 0.033.
            return 1.5 * boltDetailingData.Connector.Properties.BoreHole;
        }

        public double GetBolt2BoltDistCoeff()
        {
            // The value is constant and does not depend on any bolt data.
            return 2.5;
        }

        public double GetBoltNominalHoleDimension(BoltDetailingData boltDetailingData)
        {
            return boltDetailingData.Connector.Properties.BoreHole;
        }

        readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>
        {
            {0.010, 0.003},
            {0.020, 0.005},
            {0.032,0.006 },
            {double.MaxValue,0.010 }
        };
        public double GetWeldMinLegSize(WeldDetailingData weldDetailingData)
        {
            foreach (var sizes in FilletWeldMinLegSizeAllowed)
            {
                // A 0.025 thickest part passes 0.010 and 0.020 and matches 0.032, giving 0.006.
                if (weldDetailingData.ConnPartsMaxThickness <= sizes.Key)
                {
                    return sizes.Value;
                }
            }
            return 0.0;
        }

        public double GetWeldMaxLegSize(WeldDetailingData weldDetailingData)
        {
            return double.MaxValue;
        }

        public double GetWeldMinLength(double weldSize)
        {
            return 0;
        }
    }
}

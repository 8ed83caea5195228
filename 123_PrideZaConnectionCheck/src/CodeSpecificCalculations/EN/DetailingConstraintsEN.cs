/*
 * Supplies EN detailing limits through IDetailingConstraints. The bolt edge distance and the hole
 * size come from the connector diameter, and the minimum fillet weld leg is read from a thickness
 * table. The maximum leg and the minimum length set no limit.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.Detailing;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN
{
    public class DetailingConstraintsEN : IDetailingConstraints
    {
        public double GetMinBolt2PlateEdgeDistance(BoltDetailingData boltDetailingData)
        {
            return 1.25 * boltDetailingData.Connector.Properties.Diameter;
        }
        public double GetBoltNominalHoleDimension(BoltDetailingData boltDetailingData)
        {
            return boltDetailingData.Connector.Properties.Diameter;
        }

        /// <summary>
        /// Maps an upper bound on the thickest connected part to a minimum leg size; the
        /// double.MaxValue key catches every finite thickness above 0.015.
        /// </summary>
        readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>
        {
            {0.007, 0.003},
            {0.010, 0.004},
            {0.015, 0.005 },
            {double.MaxValue, 0.006}
        };
        public double GetWeldMinLegSize(WeldDetailingData weldDetailingData)
        {
            // EC3 NA
            foreach (var sizes in FilletWeldMinLegSizeAllowed)
            {
                // Keys are inclusive upper bounds. With entries enumerated as listed, a 0.012
                // thickness passes 0.007 and 0.010 and matches 0.015, giving 0.005.
                if (weldDetailingData.ConnPartsMaxThickness <= sizes.Key)
                {
                    return sizes.Value;
                }
            }
            // Reached only when no key passes the comparison, as with a NaN or infinite thickness.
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

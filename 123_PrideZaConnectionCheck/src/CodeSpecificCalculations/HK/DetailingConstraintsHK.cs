/*
 * Supplies HK detailing limits through IDetailingConstraints. The bolt edge distance is looked up
 * by the diameter rounded to three decimals, falling back to 1.25 times the diameter, and the hole
 * size equals the diameter. The minimum fillet weld leg is read from a thickness table, while the
 * maximum leg and the minimum length set no limit.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.Detailing;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.HK
{
    public class DetailingConstraintsHK : IDetailingConstraints
    {

        private readonly Dictionary<double, double> MinBolt2PlateEdgeDistances = new Dictionary<double, double>
        {
            {0.012, 0.018 },
            {0.016, 0.022 },
            {0.018, 0.024 },
            {0.020, 0.026 },
            {0.022, 0.028 },
        };

        public double GetMinBolt2PlateEdgeDistance(BoltDetailingData boltDetailingData)
        {
            var diameter = boltDetailingData.Connector.Properties.Diameter;

            // Rounding lets a diameter such as 0.0159 hit the 0.016 key and give 0.022. A 0.024
            // diameter has no key, so it falls through to 1.25 × 0.024 = 0.030.
            if (MinBolt2PlateEdgeDistances.TryGetValue(Math.Round(diameter, 3), out var distance))
                return distance;

            return 1.25 * diameter;
        }

        public double GetBoltNominalHoleDimension(BoltDetailingData boltDetailingData)
        {
            return boltDetailingData.Connector.Properties.Diameter;
        }


        readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>
        {
            {0.006, 0.003 },
            {0.013, 0.005 },
            {0.019, 0.006 },
            {double.MaxValue, 0.008 },
        };
        public double GetWeldMinLegSize(WeldDetailingData weldDetailingData)
        {
            foreach (var sizes in FilletWeldMinLegSizeAllowed)
            {
                // Keys are inclusive upper thickness bounds, so a 0.013 part gives 0.005. Only a
                // NaN or infinite thickness reaches the 0.0 return.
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

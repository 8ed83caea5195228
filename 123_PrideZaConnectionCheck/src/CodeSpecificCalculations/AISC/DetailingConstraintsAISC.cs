/*
 * Supplies detailing limits for bolts and fillet welds, with lengths in metres as the inch
 * conversions show. Bolt edge distance and hole size come from lookups keyed by the bolt diameter
 * rounded to three decimals. When no key matches, edge distance falls back to 1.25 × diameter and
 * the hole to the diameter itself. Weld leg limits depend on the thinnest connected part, and the
 * methods share only read-only tables, so they can be called in any order.
 */
using SyneLin.Connections.Data;
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.AISC
{
	public class DetailingConstraintsAISC : IDetailingConstraints, IBoltDetailingConstraints, IWeldDetailingConstraints
	{
		//tabulka je převzata z CISC - Hardware for Structural Steel Applications; July 2009
		private readonly Dictionary<double, double> MinBolt2PlateEdgeDistances = new Dictionary<double, double>()
		{
			{0.012, 0.022},
			{0.016, 0.022},
			{0.020, 0.026},
			{0.022, 0.028},
			{0.024, 0.030},
			{0.027, 0.034},
			{0.030, 0.038},
			{0.036, 0.046},
		};

		// in Table 5 of our source it is stated "D1 holes in AISC tables are max diameter - D + 1/16' for d <= 1' and d + 1/8' for d > 1''
		private readonly Dictionary<double, double> BoltNominalHoleDimensions = new Dictionary<double, double>()
		{
			{0.016, 0.018},
			{0.02,0.022},
			{0.022, 0.024},
			{0.027, 0.03},
			{0.030, 0.033},
		};

		public double GetMinBolt2PlateEdgeDistance(ConnectionCheck.Detailing.BoltDetailingData boltBoltDetailingData)
		{
			double d = boltBoltDetailingData.Connector.Properties.Diameter;

			// Rounding lets a diameter of 0.0201 hit the 0.020 key and return 0.026, while a 0.018
			// bolt has no key and gets 1.25 × 0.018 = 0.0225.
			if (MinBolt2PlateEdgeDistances.TryGetValue(Math.Round(d, 3), out double e))
				return e;

			return 1.25 * d;
		}

		public double GetBoltNominalHoleDimension(ConnectionCheck.Detailing.BoltDetailingData boltDetailingData)
		{
			double d = boltDetailingData.Connector.Properties.Diameter;

			// A 0.020 bolt gets a 0.022 hole, and any unlisted diameter falls back to the bare
			// diameter.
			if (BoltNominalHoleDimensions.TryGetValue(Math.Round(d, 3), out double hole))
				return hole;

			return d;
		}

		private readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>()
		{
			{0.00635, 0.003175  },
			{0.0127,0.0047625},
			{0.01905, 0.00635},
			{double.MaxValue, 0.0079375},
		};

		public double GetWeldMinLegSize(ConnectionCheck.Detailing.WeldDetailingData weldDetailingData)
		{
			// Returns the value of the first entry whose key the thinnest part does not exceed,
			// and the double.MaxValue key catches every larger thickness, e.g. 0.015 returns
			// 0.00635.
			foreach (KeyValuePair<double, double> kvp in FilletWeldMinLegSizeAllowed)
			{
				if (weldDetailingData.ConnPartsMinThickness <= kvp.Key)
					return kvp.Value;
			}

			return 0;
		}

		public double GetWeldMaxLegSize(ConnectionCheck.Detailing.WeldDetailingData weldDetailingData)
		{
			double t = weldDetailingData.ConnPartsMinThickness;

			// Parts up to 3/16 in limit the leg to their own thickness and parts up to 1/4 in
			// limit it to 3/16 in. Thicker parts allow their thickness less 1/16 in, e.g. 0.010
			// gives 0.0084125.
			if (t <= 3 / 16d * 0.0254)
				return t;

			if (t <= 0.25 * 0.0254)
				return 3 / 16d * 0.0254;

			return t - 1 / 16d * 0.0254;
		}

		public double GetWeldMinLength(double weldSize)
		{
			// A weld size of 0.005 gives about 0.0283.
			return 4 * weldSize * Math.Sqrt(2);
		}

	}
}

/*
 * Supplies detailing limits for bolts and fillet welds. Edge distance comes from a table keyed by
 * the diameter rounded to three decimals, with 1.25 × diameter for unlisted sizes, and the hole
 * equals the diameter. The minimum weld leg is keyed by the thinnest connected part, and the
 * maximum leg is unbounded.
 */
using SyneLin.Connections.Data;
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CAN
{
	public class DetailingConstraintsCISC : IDetailingConstraints, IBoltDetailingConstraints, IWeldDetailingConstraints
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

		public double GetMinBolt2PlateEdgeDistance(ConnectionCheck.Detailing.BoltDetailingData boltDetailingData)
		{
			double d = boltDetailingData.Connector.Properties.Diameter;

			// A 0.024 bolt gets 0.030, while a 0.019 bolt is unlisted and gets 0.02375.
			if (MinBolt2PlateEdgeDistances.TryGetValue(Math.Round(d, 3), out double e))
				return e;

			return 1.25 * d;
		}

		public double GetBoltNominalHoleDimension(ConnectionCheck.Detailing.BoltDetailingData boltDetailingData)
		{
			return boltDetailingData.Connector.Properties.Diameter;
		}

		private readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>()
		{
			{0.0064, 0.003  },
			{0.0127,0.005},
			{0.019, 0.006},
			{double.MaxValue, 0.008},
		};

		public double GetWeldMinLegSize(ConnectionCheck.Detailing.WeldDetailingData weldDetailingData)
		{
			foreach (KeyValuePair<double, double> kvp in FilletWeldMinLegSizeAllowed)
			{
				// The first key the thinnest part does not exceed wins, so 0.010 returns 0.005.
				if (weldDetailingData.ConnPartsMinThickness <= kvp.Key)
					return kvp.Value;
			}

			return 0;
		}

		public double GetWeldMaxLegSize(ConnectionCheck.Detailing.WeldDetailingData weldDetailingData)
		{
			return double.MaxValue;
		}

		public double GetWeldMinLength(double weldSize)
		{
			// A weld size of 0.006 gives about 0.0339.
			return 4 * weldSize * Math.Sqrt(2);
		}
	}
}

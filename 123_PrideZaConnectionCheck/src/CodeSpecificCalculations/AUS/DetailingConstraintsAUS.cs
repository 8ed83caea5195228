/*
 * Supplies detailing limits for bolts and fillet welds. Edge distance is a setup multiple of the
 * bolt diameter, the hole equals the diameter, and the minimum weld leg comes from a table keyed
 * by the thickest connected part. Weld leg size and weld length are otherwise unbounded.
 */
using SyneLin.Connections.Data;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.AUS
{
	public class DetailingConstraintsAUS : IDetailingConstraints, IBoltDetailingConstraints, IWeldDetailingConstraints
	{
		public double GetMinBolt2PlateEdgeDistance(ConnectionCheck.Detailing.BoltDetailingData boltDetailingData)
		{
			// Needs ConnectionSetup to be set on the data, and with a factor of 1.5 a 0.020 bolt
			// needs 0.030.
			return boltDetailingData.ConnectionSetup.DistanceDiameterEdge * boltDetailingData.Connector.Properties.Diameter;
		}

		public double GetBoltNominalHoleDimension(ConnectionCheck.Detailing.BoltDetailingData boltDetailingData)
		{
			return boltDetailingData.Connector.Properties.Diameter;
		}

		private readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>()
		{
			{0.007, 0.003  },
			{0.010,0.004},
			{0.015, 0.005},
			{double.MaxValue, 0.006},
		};

		public double GetWeldMinLegSize(ConnectionCheck.Detailing.WeldDetailingData weldDetailingData)
		{
			foreach (KeyValuePair<double, double> kvp in FilletWeldMinLegSizeAllowed)
			{
				// Keyed by the thickest part rather than the thinnest, e.g. 0.012 returns 0.005.
				if (weldDetailingData.ConnPartsMaxThickness <= kvp.Key)
					return kvp.Value;
			}

			return 0;
		}

		public double GetWeldMaxLegSize(ConnectionCheck.Detailing.WeldDetailingData weldDetailingData)
		{
			// Returning double.MaxValue here and 0 for the minimum length lets every leg size and
			// every length pass.
			return double.MaxValue;
		}
		public double GetWeldMinLength(double weldSize)
		{
			return 0;
		}
	}
}

/*
 * Provides CHN detailing limits. Bolt edge distances are setup factors times the bore hole, chosen
 * by shear direction and bolt shear type, and bolt spacing uses a fixed coefficient of 3. Fillet
 * welds get a minimum leg keyed by the thickest connected part and a minimum length with a 0.04
 * floor. Because the edge distance calls GetBoltNominalHoleDimension, both results scale with the
 * connector's BoreHole.
 */
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Detailing;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN
{
	public class DetailingConstraintsCHN : IDetailingConstraints, IBoltDetailingConstraints, IWeldDetailingConstraints
	{
		public double GetMinBolt2PlateEdgeDistance(BoltDetailingData boltDetailingData)
		{
			double diameter = GetBoltNominalHoleDimension(boltDetailingData);

			// Unhandled directions or shear types return double.MaxValue, which any finite
			// measured distance fails. With BoltToEdgeDistPerpToLoadPreloaded at 1.5 and a 0.022
			// hole, the perpendicular preloaded limit is 0.033.
			switch (boltDetailingData.DetailingShearForceDistance)
			{
				case DetailingShearForceDirection.Parallel:
					return boltDetailingData.ConnectionSetup.BoltToEdgeDistParToLoad * diameter;

				case DetailingShearForceDirection.Perpendicular:
					switch (boltDetailingData.BoltShearType)
					{
						case BoltShearType.BearingType:
						case BoltShearType.FillerBearingType:
							return boltDetailingData.ConnectionSetup.BoltToEdgeDistPerpToLoadBearing * diameter;

						case BoltShearType.PreloadedType:
							return boltDetailingData.ConnectionSetup.BoltToEdgeDistPerpToLoadPreloaded * diameter;

						default:
							return double.MaxValue;
					}
				default:
					return double.MaxValue;
			}
		}
		public double GetBolt2BoltDistCoeff()
		{
			// Read by BoltDetailingCalculatorCHN.SetConstraints into its spacing coefficient.
			return 3.0;
		}

		public double GetBoltNominalHoleDimension(BoltDetailingData boltDetailingData)
		{
			return boltDetailingData.Connector.Properties.BoreHole;
		}

		/// <summary>
		/// Used for comparison to weld leg size
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		public double GetWeldMinLegSize(WeldDetailingData weldDetailingData)
		{
			// The first key the thickest part does not exceed wins, e.g. 0.008 returns 0.005, and
			// the double.MaxValue key catches anything thicker.
			foreach (KeyValuePair<double, double> kvp in FilletWeldMinLegSizeAllowed)
			{
				if (weldDetailingData.ConnPartsMaxThickness <= kvp.Key)
					return kvp.Value;
			}

			return 0;
		}

		/// <summary>
		/// Used for comparison to weld leg size
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		public double GetWeldMaxLegSize(WeldDetailingData weldDetailingData)
		{
			// There is no upper bound, so every leg size passes.
			return double.MaxValue;
		}

		/// <summary>
		/// Used for comparison to (effective) weld length
		/// </summary>
		/// <param name="weldSize"></param>
		/// <returns></returns>
		public double GetWeldMinLength(double weldSize)
		{
			// Legs up to about 0.0035 are governed by the 0.04 floor: 0.003 gives 0.0339, raised
			// to 0.04, while 0.005 gives about 0.0566.
			return System.Math.Max(8 * weldSize * System.Math.Sqrt(2), 0.04);
		}


		private readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>()
		{
			{0.006, 0.003},
			{0.012, 0.005},
			{0.02, 0.006},
			{double.MaxValue, 0.008},
		};
	}
}

/*
 * Computes the bearing check for one bolt in one load case, using the EN partial factor read from
 * the steel setup, and writes every input and result into the result object given to the
 * constructor. Initialize has to run first: it copies the bolt properties, the load case and the
 * per-shear-plane forces into that object, then reads the factor. ExecuteChecks then computes a
 * bearing resistance for each connected plate and keeps the plate with the lowest
 * resistance-to-force ratio. It uses measured edge and pitch distances when geometry data is
 * supplied, and fixed coefficients when it is not.
 */
using GALVENO.Analysis;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheckEN.Calculators
{
	public class BoltCalculatorEN
	{
		/// <summary>
		/// The caller keeps its own reference to this object and reads the results from it, so
		/// every step writes here and nothing is returned.
		/// </summary>
		private BoltCheckResDataExt ctx;

        private IList<IOpenConnectorGridPart> allConnectedPlates;

		private ISteelSetupECEN steelSetup;

        /// <summary>
        /// When null, ExecuteChecks uses the fixed-coefficient check instead of the one based on
        /// edge and pitch distances.
        /// </summary>
        private IList<BearingGeometryDataEN> bearingGeometryDatasEN;

		public BoltCalculatorEN(BoltCheckResDataExt ctx)
		{
			this.ctx = ctx;
		}

        /// <summary>
        /// Must be called before ExecuteChecks. The per-plane force lists built here are indexed by
        /// position in the checks, in the same order as allConnectedPlates.
        /// </summary>
        public void Initialize(
            IConnector connector,
            IList<IOpenConnectorGridPart> allConnectedPlates,
            KeyValuePair<int, string> loadCase, 
            BoltInternalForcesShearPlanes boltInternalForcesShearPlanes, 
            IConnectionSetup connectionSetup, 
            IOpenConnectorGrid connectorGrid,
            IList<BearingGeometryDataEN> bearingGeometryDatasEN)
		{

			this.allConnectedPlates = allConnectedPlates;

			// GetFactors reads steelSetup below, so this assignment must stay ahead of that call.
			steelSetup = connectionSetup.SteelSetup as ISteelSetupECEN;

			this.bearingGeometryDatasEN  = bearingGeometryDatasEN;

            ctx.ApplyBearingCheck = connectionSetup.ApplyBearingCheck;

            ctx.Id = connector.UniqueId;
            ctx.Name = string.Format("B{0}", connector.UniqueId);
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.BoreHoleDiameter = connector.Properties.BoreHole;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorFu = connector.Properties.fu;
            // Only the first shear plane's axial force is taken as the bolt tension.
            ctx.BoltTensionForce = boltInternalForcesShearPlanes.FirstOrDefault().N;
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
            // The governing shear force is the largest of the per-plane values.
            ctx.BoltShearForce = ctx.BoltShearForces.Max();
            ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(boltInternalForcesShearPlanes);
            ctx.NumberShearPlate = boltInternalForcesShearPlanes.Count;
            // A size factor of exactly 1.0 counts as a normal hole, and anything above it counts
            // as slotted.
            ctx.AreHolesSlotted = connector.Properties.SizeFactor > 1.0;
            ctx.ShearPlaneThread = connectorGrid.ShearPlaneThread;

            GetFactors();

		}

		private void GetFactors()
		{
            ctx.GammaM2_EN = steelSetup.GammaM2;

		}

        public void ExecuteChecks()
        {
            if (bearingGeometryDatasEN != null)
            {
                BoltBearingResistanceCheck_DistTrue();
            }
            else
            {
                BoltBearingResistanceCheck_DistFalse();
            }


            // This scaling runs after whichever check ran, so it reduces the stored resistance of
            // the governing plate to 60 %.
            if (ctx.AreHolesSlotted)
            {
                ctx.BearingResistance_Bolt *= 0.6;
            }
        }

        public void BoltBearingResistanceCheck_DistTrue()
        {
            // The search starts from the maximum double, so the first plate that yields a ratio
            // becomes the governing one.
            double sum = Double.MaxValue;

            for (int i = 0; i < allConnectedPlates.Count; i++)
            {
                // Geometry is matched to a plate by unique id. Plates with no match are skipped,
                // and if none match, the bearing fields in ctx are left untouched.
                var bearingGeometryDataEN = bearingGeometryDatasEN.FirstOrDefault(b => b.RelatedPlate.UniqueId == allConnectedPlates[i].Plate.UniqueId);

                if (bearingGeometryDataEN == null)
                    continue;

                double fu = (allConnectedPlates[i].Plate.Material as IMatSteel)?.fu ?? 0;
                double e1 = bearingGeometryDataEN.BoltEdgeDist_e1;
                double p1 = bearingGeometryDataEN.BoltInterDist_p1;

                // Example: bolt fu 800 and plate fu 360 give 2.22; e1 = 30 with a hole of 18 gives
                // 30/3/18 = 0.556; p1 = 60 gives 60/54 − 0.25 = 0.861. alphaB is the smallest of
                // these and 1.0, which is 0.556.
                double alphaB = Math.Min(ctx.ConnectorFu / fu, Math.Min(e1 / 3 / ctx.BoreHoleDiameter, Math.Min(p1 / 3 / ctx.BoreHoleDiameter - 0.25, 1.0)));

                double e2 = bearingGeometryDataEN.BoltEdgeDist_e2;
                double p2 = bearingGeometryDataEN.BoltInterDist_p2;

                // Example: e2 = 30 and p2 = 60 with a hole of 18 give 2.8·30/18 − 1.7 = 2.97 and
                // 1.4·60/18 − 1.7 = 2.97, so the cap of 2.5 governs.
                double k1 = Math.Min(2.8 * e2 / ctx.BoreHoleDiameter - 1.7, Math.Min(1.4 * p2 / ctx.BoreHoleDiameter - 1.7, 2.5));
                double kt = 1.0;
                double t2 = allConnectedPlates[i].Plate.Thickness;

                // For plates thinner than 0.003, k1 is fixed at 2.5 whatever the edge distances
                // are. At 0.00125 or less, kt also drops, for example t2 = 0.001 gives t_mm = 1
                // and kt = (0.8 + 1.5)/2.5 = 0.92.
                if (t2 < 0.003)
                {
                    if (t2 <= 0.00125)
                    {
                        var t_mm = t2 * 1000;
                        kt = (0.8 * t_mm + 1.5) / 2.5;
                    }
                    k1 = 2.5;
                }

                double BearingResistance_Bolt_Res = kt * k1 * alphaB * fu * ctx.ConnectorDiameter * allConnectedPlates[i].Plate.Thickness / ctx.GammaM2_EN;

                // The plate with the smallest resistance-to-force ratio governs. Its force is
                // taken from BoltBearForces at the same index, so that list must follow the order
                // of allConnectedPlates.
                if (BearingResistance_Bolt_Res/ctx.BoltBearForces[i] < sum)
                {
                    sum = BearingResistance_Bolt_Res / ctx.BoltBearForces[i];

                    ctx.BearingResistance_Bolt = BearingResistance_Bolt_Res;

                    ctx.BearingForce = ctx.BoltBearForces[i];
                    ctx.BearingAlphaB_EN = alphaB;
                    ctx.BearingCoeffK1_EN = k1;
                    ctx.BearingPlateFu = fu;
                    ctx.BearingPlateThickness = allConnectedPlates[i].Plate.Thickness;
                    ctx.BearingEdgeDist_e1_EN = e1;
                    ctx.BearingEdgeDist_e2_EN = e2;
                    ctx.BearingInterDist_p1_EN = p1;
                    ctx.BearingInterDist_p2_EN = p2;
                    ctx.BearingCoeffKt_EN = kt;
                }
            }

        }

        /// <summary>
        /// Needs no geometry: alphaB is capped at 1 using only the strength ratio, k1 is fixed at
        /// 2.5 and kt is left out. The edge and pitch fields in ctx are not written on this path.
        /// </summary>
        public void BoltBearingResistanceCheck_DistFalse()
        {
            double sum = Double.MaxValue;

            for (int i = 0; i < allConnectedPlates.Count; i++)
            {
                
                double fu = (allConnectedPlates[i].Plate.Material as IMatSteel)?.fu ?? 0;
                
                double alphaB = Math.Min(ctx.ConnectorFu / fu, 1);

                double k1 = 2.5;
                
                double BearingResistance_Bolt_Res = k1 * alphaB * fu * ctx.ConnectorDiameter * allConnectedPlates[i].Plate.Thickness / ctx.GammaM2_EN;

                if (BearingResistance_Bolt_Res / ctx.BoltBearForces[i] < sum)
                {
                    sum = BearingResistance_Bolt_Res / ctx.BoltBearForces[i];

                    ctx.BearingResistance_Bolt = BearingResistance_Bolt_Res;

                    ctx.BearingForce = ctx.BoltBearForces[i];
                    ctx.BearingAlphaB_EN = alphaB;
                    ctx.BearingCoeffK1_EN = k1;
                    ctx.BearingPlateFu = fu;
                    ctx.BearingPlateThickness = allConnectedPlates[i].Plate.Thickness;
                }
            }
        }
    }
}

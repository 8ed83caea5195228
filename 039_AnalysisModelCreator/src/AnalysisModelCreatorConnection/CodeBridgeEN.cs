/*
 * Supplies ICodeBridge values by passing bolt inputs and a partial factor yM2 to the ECCS helper,
 * and computes weld and preload values directly. The constructor fixes yM2 from the mesh setup's
 * BoltSafFactor, or leaves it at 1.25 without a setup. yM2 then feeds shear, bearing, preload,
 * non-injection tension and the friction gamma. Injection-installed bolts take a separate tension
 * path that the setup's BetaBolt can scale, and nothing changes after construction.
 */
using AnalysisModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Database;
using SyneLin.Connections.Model;
using System;

namespace AnalysisModelCreatorConnection
{
    public class CodeBridgeEN : ICodeBridge
    {
        private IMeshSetup meshSetup;

        /// <summary>
        /// Default used only when no mesh setup is given; Mrd divides by its own fixed 1.25, not by
        /// this field.
        /// </summary>
        private double yM2 = 1.25;

        public CodeBridgeEN(IMeshSetup meshSetup)
        {
            this.meshSetup = meshSetup;
            // Without a mesh setup yM2 stays 1.25 and injection-bolt tension is left unscaled, but
            // the weld limit still reads the setup and needs it.
            if (meshSetup != null)
                yM2 = meshSetup.BoltSafFactor;
        }

        public double ConcreteFc(IMatConcrete matConcrete)
        {
            if (matConcrete == null)
                return 0;

            return matConcrete.E_Concrete_Fck;
        }

        public double BotlShearResistance(bool shearPlaneThread, BoltData boltData)
        {
            double fu = boltData.BoltGrade.NotNull().Fu;
            double boltArea = boltData.EffectiveArea;

            return ECCS.BotlShearResistance(fu, boltArea, yM2, shearPlaneThread, boltData.BoltGrade.NotNull().GradeName, 1.0);
        }

        public double BoltBearingResistance(BoltData boltData, double fup, double thp)
        {
            return ECCS.BoltBearingResistance(boltData.BoltDiameter, fup, thp, yM2, 1.0, 2.5);
        }

        public double GetInteractionCoeff()
        {
            return 1.4;
        }

        public double BoltPreloadForce(BoltData boltData, double firctionCoeff)
        {

            double fub = boltData.BoltGrade.NotNull().Fu;

            // Preload is A·fub/yM2, so A = 245, fub = 800 and yM2 = 1.25 give 156800.
            return boltData.EffectiveArea * fub / yM2;

        }

        public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
        {
            return 1.0;
        }

        public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
        {
            return factorPreloadBolt;
        }

        public double BoltTensionResistance(BoltData boltData)
        {


            if (boltData.InstallWithInjections)
            {
                // The helper receives 1.2·A/Gc and 1.4, and its result divides A·Fu, so a zero
                // result gives infinity.
                double thickness = ECCS.BhonackSolutionOneBoltRow(1.2 * boltData.EffectiveArea / boltData.Gc, 1.4);
                double Bk = boltData.EffectiveArea * boltData.BoltGrade.NotNull().Fu / thickness;

                // A BetaBolt at or below 0.001 counts as unset and leaves the value unscaled.
                if (meshSetup != null && meshSetup.BetaBolt > 0.001)
                    Bk = Bk * meshSetup.BetaBolt;

                return Bk;
            }
            else
            {
                return ECCS.BoltTensionResistance(boltData.EffectiveArea, boltData.BoltGrade.NotNull().Fu, yM2, 0);

            }
        }

        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            alpha = 0.80;
            // Gamma follows yM2, and through it the setup's BoltSafFactor.
            gamma = yM2;
        }

        public double WsMax(double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu, double safetyFactor)
        {
            double wsmax;
            double sigmaY_Weld = sigmaY;

            // For a nonzero epl, wsmax reduces to (0.9·weldFu/safetyFactor − sigmaLim +
            // sigmaY)/sigmaY; sigmaY = 355, sigmaLim = 400, weldFu = 510 and safetyFactor = 1.25
            // give (367.2 − 45)/355 ≈ 0.908.
            double epsilon_W = (sigmaLim - sigmaY_Weld) / epl;
            wsmax = (0.9 * weldFu / safetyFactor - epsilon_W * epl) / sigmaY_Weld;
            // The value is capped at 1.0 from above only; there is no lower bound, so a result can
            // be negative.
            if (wsmax > 1.0)
                wsmax = 1.0;


            return wsmax;
        }

        public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
        {
            double igama = 1.0;
            if (appOver)
            {
                // Over_Rt applies only with appOver, an IMatSteelECEN material and a value of at
                // least 1.0; in every other case the factor is 1.0.
                if (mat is IMatSteelECEN euroSteel)
                {
                    if (euroSteel.Over_Rt >= 1.0)
                        igama *= euroSteel.Over_Rt;
                }
            }
            return igama;
        }

        public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
        {
            return defValue;
        }

        public double WeldSigmaLimit(IWeldData weldData)
        {
            double fu = weldData.Weld.Material.Fu;
            double betaW = ECCS.WeldBetaW(fu);
            return (fu / betaW * meshSetup.WeldConnFactor);
        }

        public double HardeningCoefficient(double defValue)
        {
            return defValue;
        }

        public IMaterial GetCriticalMaterial(IWeld wld)
        {
            return wld.GetCriticalMaterial();
        }

        public double Mrd(double fy, double d)
        {
            double plasticZXaxis = Math.Pow(d, 3) / 6;
            // The divisor is a fixed 1.25, so d = 10 and fy = 235 give 166.67 × 235 / 1.25 ≈
            // 31333.
            return fy * plasticZXaxis / 1.25;
        }

        public int Wtype(IWeldData weldData)
        {
            return (int)WeldCalcType.Orientacena;
        }

        public double WtypeC1(IWeldData weldData)
        {
            return 1;
        }

        public double WtypeC2(IWeldData weldData)
        {
            return 1;
        }

        public int Mtype()
        {
            return (int)BetaMtype.Krajni;
        }

        public double WeldClwFactor()
        {
            return 1.6;
        }

        public double SizeFactorCoeff(double sizeFactor)
        {
            // Only a size factor strictly above 1.0 drops the coefficient to 0.63; exactly 1.0
            // keeps 1.0.
            if (sizeFactor > 1.0)
                return (double)0.63;

            return 1.0;
        }
    }

}

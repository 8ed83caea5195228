/*
 * Supplies the values an ICodeBridge consumer asks for: bolt shear, bearing, tension and preload
 * resistances, weld stress limits, overstrength and plastic moment, plus fixed coefficients and
 * calculation-type selectors. Each bolt formula is a closed-form product of a fixed 0.80 factor
 * with area or diameter and a strength. WeldSigmaLimit, WsMax and Mrd read the mesh setup passed
 * to the constructor. No member changes state, so calls can come in any order.
 */
using AnalysisModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.Canadian;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Database;
using SyneLin.Connections.Model;
using System;

namespace AnalysisModelCreatorConnection
{
    public class CodeBridgeCAN : ICodeBridge
    {
        private IMeshSetup meshSetup;

        /// <summary>
        /// Multiplier shared by bolt shear, bearing and tension, so changing it scales all three
        /// together.
        /// </summary>
        private double regionBoltedSafFactor = 0.80;

        public CodeBridgeCAN(IMeshSetup meshSetup)
        {
            // Stored without a null check, and WeldSigmaLimit, WsMax and Mrd dereference it.
            this.meshSetup = meshSetup;
        }

        public double ConcreteFc(IMatConcrete matConcrete)
        {
            if (matConcrete == null)
                return 0;

            return matConcrete.E_Concrete_Fck;
        }

        public double BotlShearResistance(bool shearPlaneThread, BoltData boltData)
        {
            double boltArea = boltData.EffectiveArea;
            // A shear plane through the thread keeps 0.7 of the area term, so shear is 0.48·A·Fu,
            // or 0.336·A·Fu with the thread; A = 245 and Fu = 800 give 94080 or 65856.
            double shearPlane = 1;
            if (shearPlaneThread)
                shearPlane = 0.7;
            return 0.6 * regionBoltedSafFactor * shearPlane * boltArea * boltData.BoltGrade.NotNull().Fu;
        }

        public double BoltBearingResistance(BoltData boltData, double fup, double thp)
        {
            // 3 × 0.80 gives 2.4·d·thp·fup; d = 20, thp = 10 and fup = 400 give 192000.
            return 3 * regionBoltedSafFactor * boltData.BoltDiameter * thp * fup;
        }

        public double GetInteractionCoeff()
        {
            return 1d;
        }

        public double BoltPreloadForce(BoltData boltData, double firctionCoeff)
        {
            double boltArea = boltData.EffectiveArea;
            double FactorPreloadBoltTemp = FactorPreloadBoltFS(boltData.BoltGrade.NotNull().GradeName, firctionCoeff);

            // Preload is 0.53 × grade/friction factor × A × Fu; grade "8.8" at friction 0.3 gives
            // 0.53·A·Fu, and grade "10.9" at 0.6 gives about 0.509·A·Fu.
            return 0.53 * FactorPreloadBoltTemp * boltArea * boltData.BoltGrade.NotNull().Fu;
        }
        private double FactorPreloadBoltFS(string sGrade, double frictionCoefficient)
        {
            double FactorPreloadBoltTemp1 = 1.0;
            // A coefficient of exactly 0.52 falls into the higher set of factors.
            if (frictionCoefficient < 0.52)
            {
                // Grade names are matched exactly as strings, and any other name, including null,
                // gets the lowest factor of its branch.
                if (sGrade == "8.8")
                    FactorPreloadBoltTemp1 = 1.0;
                else if (sGrade == "10.9")
                    FactorPreloadBoltTemp1 = 0.92;
                else
                    FactorPreloadBoltTemp1 = 0.78;
            }
            else
            {
                if (sGrade == "8.8")
                    FactorPreloadBoltTemp1 = 1.04;
                else if (sGrade == "10.9")
                    FactorPreloadBoltTemp1 = 0.96;
                else
                    FactorPreloadBoltTemp1 = 0.81;
            }

            return FactorPreloadBoltTemp1;
        }

        public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
        {
            return 1.0;
        }

        public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
        {
            return 1.0;
        }

        public double BoltTensionResistance(BoltData boltData)
        {
            return 0.75 * regionBoltedSafFactor * boltData.EffectiveArea * boltData.BoltGrade.NotNull().Fu;
        }

        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            alpha = 1.0;
            gamma = 1.0;
        }

        public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
        {
            double igama = 1.0;
            if (appOver)
            {
                // Over_Rt is applied only when appOver is set, the material is an IMatSteelCAN and
                // Over_Rt is at least 1.0; Over_Rt 1.1 gives 1.1, while 0.9 or any other material
                // type gives 1.0.
                if (mat is IMatSteelCAN steelCAN)
                {
                    if (steelCAN.Over_Rt >= 1.0)
                        igama *= steelCAN.Over_Rt;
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
            // The limit is 0.67 of the weld material's Fu, scaled by the setup's WeldConnFactor.
            return 0.67 * weldData.Weld.Material.Fu * meshSetup.WeldConnFactor;
        }

        public double HardeningCoefficient(double defValue)
        {
            return 0.75;
        }

        public double WeldClwFactor()
        {
            return 1.0;
        }

        public double WsMax(double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu, double safetyFactor)
        {
            double wsmax = 1.6;

            // Without the dissipative-zone stress check the limit is a flat 1.6; with it,
            // steelFu/weldFu is scaled by the fixed constant, and a zero weldFu yields infinity.
            if (meshSetup.DissZoneStressCheck)
            {
                wsmax = 1.4144271570014144 * (steelFu / weldFu);
            }

            return wsmax;
        }

        public IMaterial GetCriticalMaterial(IWeld wld)
        {
            return wld.GetCriticalMaterial();
        }

        public double Mrd(double fy, double d)
        {
            // d³/6 serves as the modulus, so d = 10 gives 166.67 before scaling by
            // DissZoneOmegaMat and fy.
            double plasticZXaxis = Math.Pow(d, 3) / 6;
            return meshSetup.DissZoneOmegaMat * fy * plasticZXaxis;
        }

        public int Wtype(IWeldData weldData)
        {
            return (int)WeldCalcType.Hybrid;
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
            return (int)BetaMtype.Grupni;
        }

        public double SizeFactorCoeff(double sizeFactor)
        {
            return 1;
        }
    }
}

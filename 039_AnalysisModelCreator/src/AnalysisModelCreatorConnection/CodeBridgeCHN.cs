/*
 * Answers ICodeBridge queries by handing bolt calculations to the GOST helper and returning fixed
 * or simply derived values for the rest. Bolt tension switches between a grade-name lookup for
 * injection-installed bolts and an area-and-Fu formula for all others. The weld type is Ugloviya,
 * and its first coefficient is 1/b², where b is the weld's effective length. Only Mrd reads the
 * mesh setup, and no member keeps state between calls.
 */
using AnalysisModel;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Database;
using SyneLin.Connections.Model;
using System;

namespace AnalysisModelCreatorConnection
{
    public class CodeBridgeCHN : ICodeBridge
    {
        private IMeshSetup meshSetup;

        public CodeBridgeCHN(IMeshSetup meshSetup)
        {
            this.meshSetup = meshSetup;
        }

        public double BoltBearingResistance(BoltData boltData, double fup, double thp)
        {
            return GOST.BoltBearingResistance(boltData.BoltDiameter, boltData.ThreadDiameter, fup, thp);
        }

        public double BoltPreloadForce(BoltData boltData, double frictionCoeff)
        {
            return GOST.BoltPreloadForce(boltData.BoltGrade.NotNull().GradeName);
        }

        public double BotlShearResistance(bool shearPlaneThread, BoltData boltData)
        {
            return GOST.BotlShearResistance(boltData.EffectiveArea, boltData.BoltGrade.NotNull().Fu);
        }

        public double BoltTensionResistance(BoltData boltData)
        {
            // Injection-installed bolts take the overload keyed by grade name alone; other bolts
            // use effective area and Fu.
            if (boltData.InstallWithInjections)
            {
                return GOST.BoltTensionResistance(boltData.BoltGrade.NotNull().GradeName);
            }
            else
            {
                return GOST.BoltTensionResistance(boltData.EffectiveArea, boltData.BoltGrade.NotNull().Fu);
            }
        }

        public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
        {
            // Overstrength comes from the dissipative-zone setting as OverStrength_KSI /
            // OverStrength_KN, so 1.2 / 1.0 gives 1.2; with no setting the result is 1.0, and a
            // zero OverStrength_KN gives infinity or NaN.
            if (dz != null)
                return dz.OverStrength_KSI / dz.OverStrength_KN;
            else
                return 1.0;
        }

        public double ConcreteFc(IMatConcrete matConcrete)
        {
            if (matConcrete == null)
                return 0;

            return matConcrete.E_Concrete_Fck;
        }

        public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
        {
            return 1.0;
        }


        public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
        {
            double factor = GOST.FactorPreloadBolt(boltData.BoltGrade.NotNull().GradeName);

            // The GOST factor for the grade is reduced to 90 %, so a factor of 0.7 becomes 0.63.
            return 0.9 * factor;
        }

        public IMaterial GetCriticalMaterial(IWeld wld)
        {
            return wld.GetCriticalMaterial();
        }

        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            alpha = 1.0;
            gamma = 1.0;
        }

        public double GetInteractionCoeff()
        {
            return 1.0;
        }

        public double HardeningCoefficient(double defValue)
        {
            return 0.97;
        }

        public double Mrd(double fy, double d)
        {
            double plasticZXaxis = Math.Pow(d, 3) / 6;
            // The modulus is d³/6, scaled by DissZoneOmegaMat and fy; a null mesh setup throws
            // here.
            return meshSetup.DissZoneOmegaMat * fy * plasticZXaxis;
        }

        public int Mtype()
        {
            return (int)BetaMtype.Grupni;
        }

        public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
        {
            return defValue;
        }

        public double WeldClwFactor()
        {
            return 1.0;
        }

        public double WeldSigmaLimit(IWeldData weldData)
        {
            // The limit is the weld material's Fu unchanged, with no WeldConnFactor applied.
            return weldData.Weld.Material.Fu;
        }

        public double WsMax(double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu, double safetyFactor)
        {
            return 1.0;
        }

        public int Wtype(IWeldData weldData)
        {
            return (int)WeldCalcType.Ugloviya;
        }

        public double WtypeC1(IWeldData weldData)
        {
            double h = 0;
            // h is filled through the out parameter and then combined with the weld's L to get the
            // effective length.
            IWeldDataTypeCondition.GetForcesForPuttyWeld(weldData.Weld, out h);
            double b = IWeldDataTypeCondition.GetEffectiveLength(weldData.L, h);


            double c = b * b;

            // The result is 1/b², so b = 50 gives 0.0004, and a zero length gives positive
            // infinity.
            c = 1 / c;
            return c;
        }

        public double WtypeC2(IWeldData weldData)
        {
            return 1.0;
        }

        public double SizeFactorCoeff(double sizeFactor)
        {
            return 1;
        }
    }

}

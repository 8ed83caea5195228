using System;
using ConModeler.ConnectionPlugIn;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The resistance formulas of EN 1993-1-8 (bolts, welds, base plates), with the partial factors
    /// of the project's steel setup and the connection setup's coefficients.
    /// </summary>
    public class CalculatorEN : ICalculator
    {
        private readonly ISteelSetupECEN steelSetup;

        private readonly IConnectionSetup connectionSetup;

        public CalculatorEN(ISteelSetupECEN steelSetup, IConnectionSetup connectionSetup)
        {
            this.steelSetup = steelSetup;
            this.connectionSetup = connectionSetup;
        }

        private double GammaM2 => steelSetup.GammaM2;

        public double SafetyFactorFy() => steelSetup.GammaM0;

        public double GammaC() => connectionSetup.GammaC;

        /// <summary>
        /// Table 3.4: Ft,Rd = k2 fub As / gammaM2, k2 = 0.9; an anchor's (a base plate's, whose shear acts
        /// over its length) lowered by the setup's factor c, as the report's anchor formula prints it.
        /// </summary>
        public double BoltTensionResistance(BoltData boltData)
        {
            double ret = 0.9 * boltData.StressUltimate * boltData.EffectiveArea / GammaM2;
            if (boltData.ShearLength && connectionSetup.DecreasingFtrd > 1e-3)
            {
                ret *= connectionSetup.DecreasingFtrd;
            }

            return ret;
        }

        /// <summary>Table 3.4: Fv,Rd = beta_p alpha_v fub As / gammaM2, the shear plane through the thread.</summary>
        public double BotlShearResistance(BoltData boltData)
        {
            return boltData.BetaFactor * AlphaV(boltData) * boltData.StressUltimate * boltData.EffectiveArea / GammaM2;
        }

        /// <summary>
        /// Table 3.4, shear plane through the thread: alpha_v = 0.6 for the classes 4.6, 5.6 and 8.8,
        /// 0.5 for 4.8, 5.8, 6.8 and 10.9 (told by fyb / fub: 0.6, or 0.8 at fub 800 MPa, against 0.8
        /// below it and 0.9).
        /// </summary>
        internal static double AlphaV(BoltData boltData)
        {
            double ratio = boltData.StressUltimate > 0.0 ? boltData.Yield / boltData.StressUltimate : 0.0;
            return ratio > 0.85 || (ratio > 0.7 && boltData.StressUltimate < 7.0E8) ? 0.5 : 0.6;
        }

        /// <summary>6.2.2(7): F2,vb,Rd = alpha_bc fub As / gammaM2, alpha_bc = 0.44 - 0.0003 fyb [MPa].</summary>
        public double CompBotlShearResistance(BoltData boltData)
        {
            if (!boltData.ShearLength)
            {
                return BotlShearResistance(boltData);
            }

            double alphaBc = 0.44 - 0.0003 * boltData.Yield / 1e6;
            return alphaBc * boltData.StressUltimate * boltData.EffectiveArea / GammaM2;
        }

        /// <summary>EN 1993-1-1 6.3.1: Nb,Rd = chi As fyb / gammaM1; chi only for a stand-off anchor.</summary>
        public double CompressionResistance(BoltData boltData)
        {
            double chi = boltData.AnchorsLength > 0.0 ? BucklingCoefficient(boltData) : 1.0;
            return chi * boltData.EffectiveArea * boltData.Yield / steelSetup.GammaM1;
        }

        /// <summary>EN 1992-4 7.2.2.3.1: M = 1.2 Wel fub / gammaM2, Wel of the stress area's circle.</summary>
        public double MomentResistance(BoltData boltData)
        {
            double d = Math.Sqrt(4.0 * boltData.EffectiveArea / Math.PI);
            return 1.2 * Math.PI * d * d * d / 32.0 * boltData.StressUltimate / GammaM2;
        }

        /// <summary>Table 3.4: Bp,Rd = 0.6 pi dm tp fu / gammaM2.</summary>
        public double PunchingShearResistance(BoltData boltData, double plateFu, double plateThickness)
        {
            return 0.6 * Math.PI * boltData.HeadDiameter * plateThickness * plateFu / GammaM2;
        }

        /// <summary>Table 3.4: Fv,Ed / Fv,Rd + Ft,Ed / (1.4 Ft,Rd).</summary>
        public double InteractionTensionShear(double shearForce, double shearResistance, double tensionForce, double tensionResistance, BoltData boltData)
        {
            return Math.Abs(shearForce) / shearResistance + Math.Max(tensionForce, 0.0) / (1.4 * tensionResistance);
        }

        /// <summary>3.9.1(2): Fp,C = 0.7 fub As, 0.7 from the setup.</summary>
        public double PreloadBoltPretesionForce(double factorPreloadBolt, BoltData boltData, double factor)
        {
            return factorPreloadBolt * boltData.StressUltimate * boltData.EffectiveArea * factor;
        }

        /// <summary>3.9.2: Fs,Rd = ks n mu (Fp,C - 0.8 Ft,Ed) / gammaM3; ks 0.63 in the holes the caller flags (slotted, as the report prints ks).</summary>
        public double PreloadBoltShearResistance(bool oversizedHoles, double resistanceFactor, double frictionCoefficient, double preloadForce, double tensionForce, double gammaM3)
        {
            double ks = oversizedHoles ? 0.63 : 1.0;
            return Math.Max(0.0, ks * resistanceFactor * frictionCoefficient * (preloadForce - 0.8 * Math.Max(tensionForce, 0.0)) / gammaM3);
        }

        /// <summary>Table 3.4: Fb,Rd = k1 alpha_b fu d t / gammaM2; 0.6 of it in slotted holes.</summary>
        public double BoltBearingResistance(double d, double plateFu, double t, double alfab, double alfab1, double k1, bool slottedHole)
        {
            double ret = k1 * alfab * plateFu * d * t / GammaM2;
            return slottedHole ? 0.6 * ret : ret;
        }

        /// <summary>EN 1993-1-3 Table 8.4: Fb,Rd = 2.5 alpha_b kt fu d t / gammaM2.</summary>
        public double BoltBearingResistance3mm(double d, double plateFu, double t, double k1, double alfab, double kt)
        {
            return k1 * alfab * kt * plateFu * d * t / GammaM2;
        }

        /// <summary>Table 3.3: the least spacing as a multiple of the hole, p1 = 2.2 d0.</summary>
        public double DistanceDiameterBetween(double diameter, double boreHole, double coefficient) => coefficient * boreHole;

        /// <summary>Table 3.3: the least edge distance as a multiple of the hole, e1 = 1.2 d0.</summary>
        public double DistanceDiameterEdge(double diameter, double boreHole, double coefficient) => coefficient * boreHole;

        /// <summary>6.2.2(6): Ff,Rd = Cf,d Nc,Ed.</summary>
        public double ShearFrictionResistance(double compressionForce, double frictionCoefficient) => frictionCoefficient * Math.Abs(compressionForce);

        /// <summary>6.2.5(7): fjd = beta_j kj alpha_cc fck / gammaC.</summary>
        public double Fjd(double betaj, double kj, IMatConcrete concrete, double alphaCC)
        {
            return betaj * kj * alphaCC * concrete.Fc / GammaC();
        }

        /// <summary>4.5.3.2(6): sqrt(sigma_perp^2 + 3 (tau_par^2 + tau_perp^2)).</summary>
        public double EquivalentStress(double sigmaPerpendicular, double tauParallel, double tauPerpendicular)
        {
            return Math.Sqrt(sigmaPerpendicular * sigmaPerpendicular + 3.0 * (tauParallel * tauParallel + tauPerpendicular * tauPerpendicular));
        }

        /// <summary>4.5.3.2(6): fu / (beta_w gammaM2).</summary>
        public double WeldEquivalentStressResistance(double weldFu) => weldFu / (GetCorelationCoeff(weldFu) * GammaM2);

        /// <summary>4.5.3.2(6): 0.9 fu / gammaM2.</summary>
        public double WeldPerpendicularResistance(double weldFu) => 0.9 * weldFu / GammaM2;

        /// <summary>Table 4.1: beta_w by the ultimate strength (S235 0.8, S275 0.85, S355 0.9, higher 1.0).</summary>
        public double GetCorelationCoeff(double weldFu)
        {
            if (weldFu <= 3.6E8)
            {
                return 0.8;
            }

            if (weldFu <= 4.3E8)
            {
                return 0.85;
            }

            return weldFu <= 5.1E8 ? 0.9 : 1.0;
        }

        /// <summary>4.5.3.3: fvw,d = fu / (sqrt(3) beta_w gammaM2), whatever the direction.</summary>
        public double WeldNominalStress(double weldFu, double angleRad) => weldFu / (Math.Sqrt(3.0) * GetCorelationCoeff(weldFu) * GammaM2);

        /// <summary>4.5.3.3: Fw,Rd = fvw,d a L.</summary>
        public double WeldResistance(double nominalStress, double weldLength, double weldThickness, double weldLegSize, ref double cantedLegSize, ref double alphaC)
        {
            return nominalStress * weldThickness * weldLength;
        }

        /// <summary>EN 1993-1-1 6.3.1.2, buckling curve c, effective length twice the free length.</summary>
        private static double BucklingCoefficient(BoltData boltData)
        {
            double d = Math.Sqrt(4.0 * boltData.EffectiveArea / Math.PI);
            double inertia = Math.PI * Math.Pow(d, 4.0) / 64.0;
            double length = 2.0 * boltData.AnchorsLength;
            double ncr = Math.PI * Math.PI * 2.1E11 * inertia / (length * length);
            double lambda = Math.Sqrt(boltData.EffectiveArea * boltData.Yield / ncr);
            double phi = 0.5 * (1.0 + 0.49 * (lambda - 0.2) + lambda * lambda);
            return Math.Min(1.0, 1.0 / (phi + Math.Sqrt(phi * phi - lambda * lambda)));
        }
    }
}

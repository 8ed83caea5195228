using System;
using GALVENO.Services.Setup.Steel.American;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The resistance formulas of AISC 360-16 (chapter J) in load and resistance factor design: a
    /// nominal strength times the steel setup's resistance factor phi.
    /// </summary>
    public class CalculatorLRFD : ICalculator
    {
        /// <summary>Resistance factor of concrete in bearing (J8).</summary>
        private const double PhiConcrete = 0.65;

        /// <summary>Safety factor of concrete in bearing (J8).</summary>
        private const double OmegaConcrete = 2.31;

        protected readonly ISteelSetupAISC steelSetup;

        public CalculatorLRFD(ISteelSetupAISC steelSetup)
        {
            this.steelSetup = steelSetup;
        }

        /// <summary>What the nominal strength is multiplied by: phi here, 1 / omega in ASD.</summary>
        protected virtual double Factor(double phi, double omega) => phi;

        public double SafetyFactorFy() => Factor(steelSetup.MaterialFy_Phi, steelSetup.MaterialFy_Omega);

        public double GammaC() => Factor(PhiConcrete, OmegaConcrete);

        /// <summary>Ab, recorded with the formula's other values on the bolt for the report.</summary>
        private double GrossArea(BoltData boltData)
        {
            boltData.Asd = this is CalculatorASD;
            boltData.GrossArea = Math.PI * boltData.Diameter * boltData.Diameter / 4.0;
            return boltData.GrossArea;
        }

        private double BoltFactor => Factor(steelSetup.BoltTensileShear_Phi, steelSetup.BoltTensileShear_Omega);

        private double BearingFactor => Factor(steelSetup.BoltBearing_Phi, steelSetup.BoltBearing_Omega);

        private double WeldFactor => Factor(steelSetup.FilletWelds_Phi, steelSetup.FilletWelds_Omega);

        /// <summary>J3.6: Rn = Fnt Ab, Fnt = 0.75 Fu.</summary>
        public double BoltTensionResistance(BoltData boltData)
        {
            boltData.Fnt = 0.75 * boltData.StressUltimate;
            return BoltFactor * boltData.Fnt * GrossArea(boltData);
        }

        /// <summary>J3.6: Rn = Fnv Ab, Fnv = 0.45 Fu (threads not excluded from the shear plane).</summary>
        public double BotlShearResistance(BoltData boltData)
        {
            boltData.Fnv = 0.45 * boltData.StressUltimate;
            return BoltFactor * boltData.Fnv * GrossArea(boltData);
        }

        public double CompBotlShearResistance(BoltData boltData) => BotlShearResistance(boltData);

        /// <summary>
        /// E3 on the anchor rod's tensile stress area: Pn = Fcr As, Fcr = 0.658^(Fy / Fe) Fy (0.877 Fe
        /// beyond Fy / Fe = 2.25), Fe = pi^2 E / (Lc / r)^2 with Lc = 2 l for a stand-off anchor (as
        /// the report prints it); Fcr = Fy without a free length.
        /// </summary>
        public double CompressionResistance(BoltData boltData)
        {
            double fcr = boltData.Yield;
            if (boltData.AnchorsLength > 0.0)
            {
                double r = Math.Sqrt(4.0 * boltData.EffectiveArea / Math.PI) / 4.0;
                double fe = Math.PI * Math.PI * 2.0E11 / Math.Pow(2.0 * boltData.AnchorsLength / r, 2.0);
                fcr = boltData.Yield / fe <= 2.25 ? Math.Pow(0.658, boltData.Yield / fe) * boltData.Yield : 0.877 * fe;
            }

            return SafetyFactorFy() * fcr * boltData.EffectiveArea;
        }

        /// <summary>F11.1 of a round bar: Mn = Fy Z &lt;= 1.6 Fy Sx, Z = d^3 / 6, Sx = pi d^3 / 32 (the report prints both).</summary>
        public double MomentResistance(BoltData boltData)
        {
            double d = Math.Sqrt(4.0 * boltData.EffectiveArea / Math.PI);
            return SafetyFactorFy() * boltData.Yield * Math.Min(d * d * d / 6.0, 1.6 * Math.PI * d * d * d / 32.0);
        }

        /// <summary>J4.2 shear rupture round the head: Rn = 0.6 Fu pi dm t.</summary>
        public double PunchingShearResistance(BoltData boltData, double plateFu, double plateThickness)
        {
            return BearingFactor * 0.6 * plateFu * Math.PI * boltData.HeadDiameter * plateThickness;
        }

        /// <summary>
        /// J3.7: the tension over Rn = F'nt Ab, F'nt = 1.3 Fnt - Fnt / (phi Fnv) frv &lt;= Fnt
        /// (Omega Fnt / Fnv in ASD), frv the shear stress, phi and Omega J3.7's own (the combined
        /// ones the formula report lists under F'nt).
        /// </summary>
        public double InteractionTensionShear(double shearForce, double shearResistance, double tensionForce, double tensionResistance, BoltData boltData)
        {
            BoltTensionResistance(boltData);
            BotlShearResistance(boltData);
            double frv = Math.Abs(shearForce) / boltData.GrossArea;
            double combinedFactor = Factor(steelSetup.BoltTensileShearCombined_Phi, steelSetup.BoltTensileShearCombined_Omega);
            boltData.Fntt = Math.Max(0.0, Math.Min(boltData.Fnt, 1.3 * boltData.Fnt - boltData.Fnt / (combinedFactor * boltData.Fnv) * frv));
            boltData.BotlTensionResistanceCombined = combinedFactor * boltData.Fntt * boltData.GrossArea;
            return Math.Max(tensionForce, 0.0) / boltData.BotlTensionResistanceCombined;
        }

        /// <summary>Table J3.1: Tb = 0.7 Fu As, 0.7 from the setup.</summary>
        public double PreloadBoltPretesionForce(double factorPreloadBolt, BoltData boltData, double factor)
        {
            return factorPreloadBolt * boltData.StressUltimate * boltData.EffectiveArea * factor;
        }

        /// <summary>The slip-critical bolt's J3.8 (ksc counts the tension once in LRFD, 1.5 times in ASD).</summary>
        protected virtual ConModeler.ConnectionPlugIn.SlipResistantBoltLRFDCalculator SlipCalculator() => new ConModeler.ConnectionPlugIn.SlipResistantBoltLRFDCalculator();

        /// <summary>J3.8: Rn = mu Du hf Tb ns ksc, Du = 1.13, ksc = 1 - Tu / (Du Tb); in the holes the caller flags (slotted) phi 0.70, omega 2.14, as the formula record prints them.</summary>
        public double PreloadBoltShearResistance(bool oversizedHoles, double resistanceFactor, double frictionCoefficient, double preloadForce, double tensionForce, double gammaM3)
        {
            double factor = oversizedHoles ? Factor(0.7, 2.14) : Factor(steelSetup.BoltSlipRes_Phi, steelSetup.BoltSlipRes_Omega);
            return factor * SlipCalculator().NominalSlipResistance(frictionCoefficient, resistanceFactor, preloadForce, tensionForce);
        }

        /// <summary>
        /// J3.10: Rn = 1.2 lc t Fu &lt;= 2.4 d t Fu (1.0 and 2.0 in slotted holes), lc in alfab1: the
        /// clear distance to the next hole or the edge that CheckDispatcher hands beside the EN alpha_b.
        /// </summary>
        public double BoltBearingResistance(double d, double plateFu, double t, double alfab, double alfab1, double k1, bool slottedHole)
        {
            double lcTerm = (slottedHole ? 1.0 : 1.2) * alfab1 * t * plateFu;
            double dTerm = (slottedHole ? 2.0 : 2.4) * d * t * plateFu;
            return BearingFactor * Math.Min(lcTerm, dTerm);
        }

        public double BoltBearingResistance3mm(double d, double plateFu, double t, double k1, double alfab, double kt)
        {
            return BoltBearingResistance(d, plateFu, t, alfab, 1.0, k1, false);
        }

        /// <summary>J3.3: the least spacing as a multiple of the bolt's diameter (2 2/3 d).</summary>
        public double DistanceDiameterBetween(double diameter, double boreHole, double coefficient) => coefficient * diameter;

        /// <summary>J3.4: the least edge distance as a multiple of the bolt's diameter.</summary>
        public double DistanceDiameterEdge(double diameter, double boreHole, double coefficient) => coefficient * diameter;

        public double ShearFrictionResistance(double compressionForce, double frictionCoefficient) => frictionCoefficient * Math.Abs(compressionForce);

        /// <summary>J8: fp = 0.85 f'c sqrt(A2 / A1) &lt;= 1.7 f'c, sqrt(A2 / A1) in kj.</summary>
        public double Fjd(double betaj, double kj, IMatConcrete concrete, double alphaCC)
        {
            return GammaC() * 0.85 * concrete.Fc * Math.Min(kj, 2.0);
        }

        public double EquivalentStress(double sigmaPerpendicular, double tauParallel, double tauPerpendicular)
        {
            return Math.Sqrt(sigmaPerpendicular * sigmaPerpendicular + 3.0 * (tauParallel * tauParallel + tauPerpendicular * tauPerpendicular));
        }

        /// <summary>J2.4's 0.6 FEXX as a shear stress, in terms of the equivalent stress (times sqrt 3).</summary>
        public double WeldEquivalentStressResistance(double weldFu) => WeldFactor * 0.6 * weldFu * Math.Sqrt(3.0);

        /// <summary>J2.4 for a weld loaded across its axis: 0.6 FEXX 1.5.</summary>
        public double WeldPerpendicularResistance(double weldFu) => WeldFactor * 0.6 * weldFu * 1.5;

        /// <summary>AISC has no correlation factor of the weld.</summary>
        public double GetCorelationCoeff(double weldFu) => 1.0;

        /// <summary>J2.4: Fnw = 0.6 FEXX (1 + 0.5 sin^1.5 theta).</summary>
        public double WeldNominalStress(double weldFu, double angleRad)
        {
            return ConModeler.ConnectionPlugIn.SlipResistantBoltLRFDCalculator.WeldNominalStress(weldFu, angleRad);
        }

        /// <summary>J2.4: Rn = Fnw Awe, Awe the throat times the length.</summary>
        public double WeldResistance(double nominalStress, double weldLength, double weldThickness, double weldLegSize, ref double cantedLegSize, ref double alphaC)
        {
            return WeldFactor * nominalStress * weldThickness * weldLength;
        }
    }
}

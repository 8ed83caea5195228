using System;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// AISC 360-16 J3.8, a slip-critical bolt in load and resistance factor design:
    /// Rn = mu Du hf Tb ns ksc with ksc = 1 - Tu / (Du Tb nb), for one bolt (ns friction surfaces,
    /// nb bolts carrying the tension); and J2.4's weld strength coefficients
    /// (Fnw = 0.6 FEXX (1 + 0.5 sin^1.5 theta)), which the AISC formula reports print.
    /// </summary>
    public class SlipResistantBoltLRFDCalculator
    {
        /// <summary>ns: the friction surfaces of one bolt.</summary>
        public const int ConstNumOfFrictionSurfaces = 1;

        /// <summary>nb: the bolts that carry the applied tension (one, the bolt checked).</summary>
        public const int ConstNumOfSlipPlanes = 1;

        /// <summary>J2.4: Fnw = 0.6 FEXX, FnBM = 0.6 Fu.</summary>
        public const double ConstWeldingMtl6 = 0.6;

        /// <summary>J2.4: the 0.5 of (1 + 0.5 sin^1.5 theta).</summary>
        public const double ConstWeldingMt5 = 0.5;

        /// <summary>J2.4: the exponent 1.5 of sin theta.</summary>
        public const double ConstWeldingMt15 = 1.5;

        /// <summary>Du, the ratio of the mean installed pretension to the specified minimum.</summary>
        public const double ConstDu = 1.13;

        /// <summary>What the tension is multiplied by in ksc: 1 in LRFD (J3-5a).</summary>
        protected virtual double TensionFactor => 1.0;

        /// <summary>ksc = 1 - T / (Du Tb nb), not below zero; compression does not count.</summary>
        public double Ksc(double tensionForce, double pretension)
        {
            return Math.Max(0.0, 1.0 - TensionFactor * Math.Max(tensionForce, 0.0) / (ConstDu * pretension * ConstNumOfSlipPlanes));
        }

        /// <summary>Rn = mu Du hf Tb ns ksc.</summary>
        public double NominalSlipResistance(double frictionCoefficient, double fillersFactor, double pretension, double tensionForce)
        {
            return frictionCoefficient * ConstDu * fillersFactor * pretension * ConstNumOfFrictionSurfaces * Ksc(tensionForce, pretension);
        }

        /// <summary>J2.4: Fnw = 0.6 FEXX (1 + 0.5 sin^1.5 theta).</summary>
        public static double WeldNominalStress(double weldFu, double angleRad)
        {
            return ConstWeldingMtl6 * weldFu * (1.0 + ConstWeldingMt5 * Math.Pow(Math.Abs(Math.Sin(angleRad)), ConstWeldingMt15));
        }
    }
}

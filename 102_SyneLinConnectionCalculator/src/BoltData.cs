using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// Data of one bolt or anchor that the resistance formulas and the code bridges read: its
    /// diameters and hole, its material values and, for an anchor, the free length between the
    /// concrete and the base plate. Lengths and areas in metres, stresses in Pa.
    /// </summary>
    public class BoltData
    {
        /// <summary>Nominal diameter the bolt is named by.</summary>
        public double Diameter { get; set; }

        /// <summary>The nominal diameter, as the code bridges name it.</summary>
        public double BoltDiameter => Diameter;

        /// <summary>The bolt's grade (its material), whose strength and name the code bridges read.</summary>
        public IMatBoltGrade BoltGrade { get; set; }

        /// <summary>Diameter the resistance formulas use.</summary>
        public double DiameterDesign { get; set; }

        /// <summary>Diameter given in the bolt assembly.</summary>
        public double DiameterNominal { get; set; }

        public double HoleDiameter { get; set; }

        /// <summary>Mean of the head's (or nut's) across-points and across-flats size, for punching.</summary>
        public double HeadDiameter { get; set; }

        /// <summary>Middle of the range of hole diameters.</summary>
        public double HoleDiameterSpan { get; set; }

        /// <summary>Tensile stress area.</summary>
        public double EffectiveArea { get; set; }

        /// <summary>Yield strength of the bolt material.</summary>
        public double Yield { get; set; }

        public double Hardening { get; set; }

        public double StressUltimate { get; set; }

        public double StrainUltimate { get; set; }

        public double MatElongationA { get; set; }

        /// <summary>Reduction for thick packing; 1 where none applies.</summary>
        public double BetaFactor { get; set; }

        /// <summary>Factor c of an anchor's tension resistance, from the connection setup; unused at or below 0.001.</summary>
        public double DecreaseFtrd { get; set; }

        /// <summary>Allowable stress design (ASD) rather than LRFD.</summary>
        public bool IsALLY { get; set; }

        /// <summary>The bolt is an anchor of a base plate.</summary>
        public bool IsAnchor { get; set; }

        public bool InstallWithInjections { get; set; }

        /// <summary>Shear acts over the length of the bolt (a base plate's anchors).</summary>
        public bool ShearLength { get; set; }

        /// <summary>Anchoring length of the grid.</summary>
        public double AnchorLength { get; set; }

        public int AnchorsCount { get; set; }

        /// <summary>
        /// Free length of a stand-off anchor: the gap to the base plate plus half the bolt diameter
        /// and half the plate thickness.
        /// </summary>
        public double AnchorsLength { get; set; }

        /// <summary>The AISC formulas are the allowable strength (ASD) ones; the calculator sets it.</summary>
        public bool Asd { get; set; }

        /// <summary>Nominal (gross) area Ab of the shank, that the AISC formulas use.</summary>
        public double GrossArea { get; set; }

        /// <summary>Nominal tensile stress Fnt (AISC J3.6).</summary>
        public double Fnt { get; set; }

        /// <summary>Nominal shear stress Fnv (AISC J3.6).</summary>
        public double Fnv { get; set; }

        /// <summary>Tensile stress F'nt lowered for the shear that acts with it (AISC J3.7).</summary>
        public double Fntt { get; set; }

        /// <summary>Tension resistance with shear acting, from F'nt (AISC J3.7).</summary>
        public double BotlTensionResistanceCombined { get; set; }

        /// <summary>Length the buckling of a stand-off anchor is worked out over.</summary>
        public double Em24Effd() => AnchorsLength;

        /// <summary>Strength the buckling slenderness is worked out with.</summary>
        public double Em29Effl() => Yield;

        /// <summary>Area the buckling of a stand-off anchor is worked out with.</summary>
        public double Em32Effls() => EffectiveArea;
    }
}

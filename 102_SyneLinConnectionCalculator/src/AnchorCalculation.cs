namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The values of an anchor's concrete cone check (EN 1992-4 7.2.1.4) that the formula report
    /// shows: the projected areas, the characteristic resistances and the factors.
    /// </summary>
    public class AnchorCalculation
    {
        /// <summary>Projected area of the group's cones, Ac,N.</summary>
        public double Acn { get; set; }

        /// <summary>Projected area of one anchor's cone, A0c,N.</summary>
        public double Ac0 { get; set; }

        /// <summary>Resistance of one anchor's cone, N0Rk,c.</summary>
        public double N0rkc { get; set; }

        /// <summary>Factor of the edge's disturbance, psi_s,N.</summary>
        public double Psis { get; set; }

        public double GammaC { get; set; }

        /// <summary>Factor of the installation, gamma_inst.</summary>
        public double GammaInstN { get; set; }

        /// <summary>Resistance of the group's cone, NRk,c.</summary>
        public double Nrkc { get; set; }

        /// <summary>Effective embedment depth, hef.</summary>
        public double Heff { get; set; }

        /// <summary>Strength of the concrete.</summary>
        public double Fc { get; set; }
    }
}

/*
 * Exposes the shrinkage summary values of one stiffness result by reading them from
 * ResSLSStiffnessOneCombi on every access, with no caching.
 */
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Analysis;

using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class StiffnessShrinkageVM
    {
        private readonly ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;

        public StiffnessShrinkageVM(ResSLSStiffnessOneCombi resSLSStiffnessOneCombi)
        {
            this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
        }



        public double Epscs
        {
            get
            {
                // Without a ShrinkageCoefficient object, the strain shown is 0.
                if (resSLSStiffnessOneCombi.ShrinkageCoefficient == null)
                {
                    return 0;
                }
                return resSLSStiffnessOneCombi.ShrinkageCoefficient.ShrinkageCoefficient;
            }
        }

        /// <summary>
        /// The uncracked, cracked and combined values come from the Rsh of Shrinkage_I,
        /// Shrinkage_II and Shrinkage respectively.
        /// </summary>
        public double RcsUnCr => resSLSStiffnessOneCombi.Shrinkage_I.Rsh;
        public double RcsCr => resSLSStiffnessOneCombi.Shrinkage_II.Rsh;
        public double Zeta => resSLSStiffnessOneCombi.Zeta;
        public double Rcs => resSLSStiffnessOneCombi.Shrinkage.Rsh;


    }
}

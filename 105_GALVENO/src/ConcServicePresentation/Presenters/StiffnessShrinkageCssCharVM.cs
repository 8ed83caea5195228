/*
 * Presents one row of section data for shrinkage: index 0 reads the uncracked state Shrinkage_I
 * and index 1 the cracked state Shrinkage_II of a stiffness result. Both states are captured in
 * the constructor. Every numeric getter returns 0 when the chosen state is null or the index is
 * outside 0 and 1.
 */
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Results;

using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class StiffnessShrinkageCssCharVM
    {
        /// <summary>
        /// Row selector; unlike the stiffness presenters, 0 is uncracked and 1 is cracked, and
        /// there is no linear row.
        /// </summary>
        int index;
        ShrinkageState shrinkage_I;
        ShrinkageState shrinkage_II;

        public StiffnessShrinkageCssCharVM(ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, int index)
        {
            this.index = index;
            shrinkage_I = resSLSStiffnessOneCombi.Shrinkage_I;
            shrinkage_II = resSLSStiffnessOneCombi.Shrinkage_II;
        }



        /// <summary>
        /// The uncracked and cracked labels are shown without a combination name, unlike the
        /// stiffness tables.
        /// </summary>
        public string TableShrinkageType
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return Resources.DictionaryConcreteResultsString_StiffnessUnCrack;
                    case 1:
                        return Resources.DictionaryConcreteResultsString_StiffnessCrack;
                    default:
                        return string.Empty;
                }
            }
        }


        public double AlfaE => index switch
        {
            0 => shrinkage_I?.AlfaE ?? 0,
            1 => shrinkage_II?.AlfaE ?? 0,
            _ => 0,
        };
        public double Xu => index switch
        {
            0 => shrinkage_I?.Xu ?? 0,
            1 => shrinkage_II?.Xu ?? 0,
            _ => 0,
        };
        public double A => index switch
        {
            0 => shrinkage_I?.A ?? 0,
            1 => shrinkage_II?.A ?? 0,
            _ => 0,
        };
        public double S => index switch
        {
            0 => shrinkage_I?.S ?? 0,
            1 => shrinkage_II?.S ?? 0,
            _ => 0,
        };
        public double I => index switch
        {
            0 => shrinkage_I?.I ?? 0,
            1 => shrinkage_II?.I ?? 0,
            _ => 0,
        };
        /// <summary>
        /// Exposes the state's Rsh value under the name Rcs.
        /// </summary>
        public double Rcs => index switch
        {
            0 => shrinkage_I?.Rsh ?? 0,
            1 => shrinkage_II?.Rsh ?? 0,
            _ => 0,
        };


    }
}

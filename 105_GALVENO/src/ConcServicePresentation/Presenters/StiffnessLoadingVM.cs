/*
 * Presents one row of the loading table for a single service-load stiffness result: index 0 is the
 * actual combination and index 1 the critical load. The actual row passes through the result's
 * forces Fd, Beta, Zeta and steel stress Sigma_ss. The critical row uses Fr and Sigma_sr, with
 * fixed Beta and Zeta values chosen by the longTerm flag. Any other index gives an empty label and
 * zeros.
 */
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using Ec2 = GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class StiffnessLoadingVM
    {
        private readonly ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
        private readonly int index;
        /// <summary>
        /// Affects only the critical row: true gives Beta 0.5 and Zeta 0.5, and false gives Beta 1
        /// and Zeta 0.
        /// </summary>
        private readonly bool longTerm;

        public StiffnessLoadingVM(ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, int index, bool longTerm)
        {
            this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
            this.index = index;
            this.longTerm = longTerm;
        }

        public string CombiType
        {
            get
            {
                switch (index)
                {
                    case 0:
                        // The actual row shows the full combination name, while the critical row
                        // puts the short name in parentheses after the CriticalLoad text.
                        return Ec2.ChapterInitialStateOfCSSEC2.ActualResutlCombinationName(resSLSStiffnessOneCombi.CombiType);
                    case 1:
                        {
                            return $"{Resources.CriticalLoad} ({Ec2.ChapterInitialStateOfCSSEC2.ResultCombinationShortName(resSLSStiffnessOneCombi.CombiType)})";
                        }
                    default:
                        return string.Empty;
                }
            }
        }

        public double N => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.N,
            1 => resSLSStiffnessOneCombi.Fr.N,
            _ => 0,
        };

        public double My => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.My,
            1 => resSLSStiffnessOneCombi.Fr.My,
            _ => 0,
        };

        public double Mz => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.Mz,
            1 => resSLSStiffnessOneCombi.Fr.Mz,
            _ => 0,
        };

        public double Beta => index switch
        {
            0 => resSLSStiffnessOneCombi.Beta,
            1 => longTerm ? 0.5 : 1,
            _ => 0,
        };

        public double Zeta => index switch
        {
            0 => resSLSStiffnessOneCombi.Zeta,
            1 => longTerm ? 0.5 : 0,
            _ => 0,
        };

        public double Sigma_s => index switch
        {
            0 => resSLSStiffnessOneCombi.Sigma_ss,
            1 => resSLSStiffnessOneCombi.Sigma_sr,
            _ => 0,
        };


    }
}

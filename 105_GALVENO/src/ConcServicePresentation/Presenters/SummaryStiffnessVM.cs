/*
 * Presents one row of the stiffness summary for a single service-load result, with the combined
 * result first: index 0 is combined, 1 uncracked, 2 cracked and 3 linear. Construction works as in
 * the curvature presenter: stored stiffnesses are used directly or, when asked, the uncracked and
 * cracked ones are recomputed from characteristics moved to their own centroid and the combined
 * one is rebuilt from them with Zeta. Getters choose a force and a stiffness by index, derive
 * curvatures as force over stiffness and ratios as stiffness over linear stiffness, and return 0
 * whenever the divisor counts as zero.
 */
using GALVENO.Analysis;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using PrideZa.Translation;



namespace GALVENO.ConcServicePresentation.Presenters
{
    public class SummaryStiffnessVM
    {
        private ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
        private ResourceDictionary resources;
        /// <summary>
        /// Row selector from 0 to 3 in summary order; any other value gives an empty label and
        /// zeros.
        /// </summary>
        private int index;

        // Properties for stiffnesses
        private ISectStiffnesses stiff_I;
        private ISectStiffnesses stiff_II;
        /// <summary>
        /// Combined stiffness for row 0; it is replaced in the moved case so that it stays
        /// consistent with the recomputed stiff_I and stiff_II.
        /// </summary>
        private ISectStiffnesses stiff;
        private ISectStiffnesses linearStiff;

        public SummaryStiffnessVM(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, int index, bool toCenterOfGravityOfTransformedCSS)
        {
            this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
            this.index = index;
            this.resources = resources;

            var chars_I = resSLSStiffnessOneCombi.Chars_I;
            var chars_II = resSLSStiffnessOneCombi.Chars_II;

            // linearStiff is never recomputed, so row 3 and every ratio denominator use the stored
            // linear stiffness.
            linearStiff = resSLSStiffnessOneCombi.LinearStiff;
            stiff_I = resSLSStiffnessOneCombi.Stiff_I;
            stiff_II = resSLSStiffnessOneCombi.Stiff_II;
            stiff = resSLSStiffnessOneCombi.Stiff;

            if (toCenterOfGravityOfTransformedCSS)
            {
                if (chars_I != null)
                {
                    chars_I = chars_I.GetMoved(new Point(chars_I.Cgy, chars_I.Cgz));
                    chars_I.E = resSLSStiffnessOneCombi.Chars_I.E;
                    // E is set before the stiffness is derived, so the recomputed stiffness uses
                    // the result's modulus.
                    stiff_I = SectStiffnesses.Stiffnesses(chars_I);
                }
                else
                {
                    stiff_I = new SectStiffnesses();
                }

                if (chars_II != null)
                {
                    chars_II = chars_II.GetMoved(new Point(chars_II.Cgy, chars_II.Cgz));
                    chars_II.E = resSLSStiffnessOneCombi.Chars_II.E;
                    stiff_II = SectStiffnesses.Stiffnesses(chars_II);
                }
                else
                {
                    stiff_II = new SectStiffnesses();
                }

                // Runs after both branches, so the combined stiffness reflects whichever stiff_I
                // and stiff_II were just assigned, including defaults.
                stiff = BaseCalculations.Equation_7_18_Eqvivalent_Alfa(stiff_I as SectStiffnesses, stiff_II as SectStiffnesses, resSLSStiffnessOneCombi.Zeta);
            }
        }

        public string TableStiffnessType
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return Resources.DictionaryConcreteResultsString_StiffnessResult;
                    case 1:
                        return Resources.DictionaryConcreteResultsString_StiffnessUnCrack;
                    case 2:
                        return Resources.DictionaryConcreteResultsString_StiffnessCrack;
                    case 3:
                        return "Linear";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Only the uncracked row 1 uses Fr; rows 0, 2 and 3 use Fd.
        /// </summary>
        public double N => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.N,
            1 => resSLSStiffnessOneCombi.Fr.N,
            2 => resSLSStiffnessOneCombi.Fd.N,
            3 => resSLSStiffnessOneCombi.Fd.N,
            _ => 0,
        };
        public double My => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.My,
            1 => resSLSStiffnessOneCombi.Fr.My,
            2 => resSLSStiffnessOneCombi.Fd.My,
            3 => resSLSStiffnessOneCombi.Fd.My,
            _ => 0,
        };
        public double Mz => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.Mz,
            1 => resSLSStiffnessOneCombi.Fr.Mz,
            2 => resSLSStiffnessOneCombi.Fd.Mz,
            3 => resSLSStiffnessOneCombi.Fd.Mz,
            _ => 0,
        };

        public double EIy => index switch
        {
            0 => stiff?.EIy ?? 0,
            1 => stiff_I != null ? stiff_I.EIy : 0,
            2 => stiff_II != null ? stiff_II.EIy : 0,
            3 => EIyl,
            _ => 0,
        };
        public double EIz => index switch
        {
            0 => stiff?.EIz ?? 0,
            1 => stiff_I != null ? stiff_I.EIz : 0,
            2 => stiff_II != null ? stiff_II.EIz : 0,
            3 => EIzl,
            _ => 0,
        };
        public double EAx => index switch
        {
            0 => stiff?.EAx ?? 0,
            1 => stiff_I != null ? stiff_I.EAx : 0,
            2 => stiff_II != null ? stiff_II.EAx : 0,
            3 => EAxl,
            _ => 0,
        };

        public double EIyl => linearStiff?.EIy ?? 0;
        public double EIzl => linearStiff?.EIz ?? 0;
        public double EAxl => linearStiff?.EAx ?? 0;

        public double Ry
        {
            get
            {
                double result = 0;
                if (!EIy.IsZero(1e-9))
                {
                    // Curvature is moment over stiffness: for example, My = 50 and EIy = 25000
                    // give 0.002, and an EIy within the 1e-9 tolerance gives 0.
                    result = My / EIy;
                }
                return result;
            }
        }

        public double Rz
        {
            get
            {
                double result = 0;
                if (!EIz.IsZero(1e-9))
                {
                    result = Mz / EIz;
                }
                return result;
            }
        }

        public double Rx
        {
            get
            {
                double result = 0;
                if (!EAx.IsZero(1e-9))
                {
                    result = N / EAx;
                }
                return result;
            }
        }

        /// <summary>
        /// Share of linear stiffness kept: for example, EIy = 12000 and EIyl = 30000 give 0.4. Row
        /// 3 gives 1 whenever EIyl is nonzero, and a zero EIyl gives 0.
        /// </summary>
        public double Ratioy
        {
            get
            {
                double result = 0;
                if (!EIyl.IsZero(1e-9))
                {
                    result = EIy / EIyl;
                }
                return result;
            }
        }

        public double Ratioz
        {
            get
            {
                double result = 0;
                if (!EIzl.IsZero(1e-9))
                {
                    result = EIz / EIzl;
                }
                return result;
            }
        }

        public double Ratiox
        {
            get
            {
                double result = 0;
                if (!EAxl.IsZero(1e-9))
                {
                    // Axial ratio EAx over EAxl, following the same zero rule as Ratioy.
                    result = EAx / EAxl;
                }
                return result;
            }
        }
    }
}

/*
 * Presents one row of forces, stiffnesses and curvatures for a single service-load stiffness
 * result: index 0 is linear, 1 uncracked, 2 cracked and 3 the combined result. The constructor
 * takes the stiffnesses stored in ResSLSStiffnessOneCombi. When asked, it instead recomputes the
 * uncracked and cracked stiffnesses from characteristics moved to their own centroid and rebuilds
 * the combined one from them with Zeta. The getters pick a force and a stiffness by index, and
 * each curvature getter divides that force by that stiffness, returning 0 when the stiffness
 * counts as zero.
 */
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using System.Windows;
using Ec2 = GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2;

using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class StiffnessCurvatureVM
    {
        private readonly ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
        /// <summary>
        /// Row selector from 0 to 3; any other value yields an empty label and zeros everywhere.
        /// </summary>
        private readonly int index;

        // Properties for stiffnesses
        private readonly ISectStiffnesses stiff_I;
        private readonly ISectStiffnesses stiff_II;
        /// <summary>
        /// Combined stiffness for row 3; in the moved case it is rebuilt so that it matches the
        /// recomputed stiff_I and stiff_II rather than the stored value.
        /// </summary>
        private readonly ISectStiffnesses stiff;
        private readonly ISectStiffnesses linearStiff;

        public StiffnessCurvatureVM(ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, int index, bool toCenterOfGravityOfTransformedCSS)
        {
            this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
            this.index = index;

            // These are local copies: the moved characteristics are only needed to derive
            // stiffnesses and are not kept.
            var chars_I = resSLSStiffnessOneCombi.Chars_I;
            var chars_II = resSLSStiffnessOneCombi.Chars_II;

            // linearStiff is used as stored in both cases; the move affects only the uncracked,
            // cracked and combined stiffnesses.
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
                    // The stiffness is recomputed from the moved characteristics after E has been
                    // copied, so the calculation uses the result's modulus.
                    stiff_I = SectStiffnesses.Stiffnesses(chars_I);
                }
                else
                {
                    // A missing set gives a default SectStiffnesses, which still feeds the Zeta
                    // combination below.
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

                // Runs after both branches, so row 3 reflects whichever stiff_I and stiff_II were
                // just assigned, including defaults, combined with the result's Zeta.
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
                        return "Linear";
                    case 1:
                        {
                            return Resources.DictionaryConcreteResultsString_StiffnessUnCrack;
                        }
                    case 2:
                        {
                            return $"{Resources.DictionaryConcreteResultsString_StiffnessCrack} ({Ec2.ChapterInitialStateOfCSSEC2.ResultCombinationShortName(resSLSStiffnessOneCombi.CombiType)})";
                        }
                    case 3:
                        {
                            return $"{Resources.DictionaryConcreteResultsString_StiffnessResult} ({Ec2.ChapterInitialStateOfCSSEC2.ResultCombinationShortName(resSLSStiffnessOneCombi.CombiType)})";
                        }

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Rows 0, 1 and 3 use the force Fd; only the cracked row 2 uses Fr, so its curvature pairs
        /// Fr with the cracked stiffness.
        /// </summary>
        public double N => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.N,
            1 => resSLSStiffnessOneCombi.Fd.N,
            2 => resSLSStiffnessOneCombi.Fr.N,
            3 => resSLSStiffnessOneCombi.Fd.N,
            _ => 0,
        };
        public double My => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.My,
            1 => resSLSStiffnessOneCombi.Fd.My,
            2 => resSLSStiffnessOneCombi.Fr.My,
            3 => resSLSStiffnessOneCombi.Fd.My,
            _ => 0,
        };
        public double Mz => index switch
        {
            0 => resSLSStiffnessOneCombi.Fd.Mz,
            1 => resSLSStiffnessOneCombi.Fd.Mz,
            2 => resSLSStiffnessOneCombi.Fr.Mz,
            3 => resSLSStiffnessOneCombi.Fd.Mz,
            _ => 0,
        };


        /// <summary>
        /// Row 0 delegates to the linear getters, which return 0 when linearStiff is null, so every
        /// row has a null fallback.
        /// </summary>
        public double EIy => index switch
        {
            0 => EIyl,
            1 => stiff_I != null ? stiff_I.EIy : 0,
            2 => stiff_II != null ? stiff_II.EIy : 0,
            3 => stiff?.EIy ?? 0,
            _ => 0,
        };
        public double EIz => index switch
        {
            0 => EIzl,
            1 => stiff_I != null ? stiff_I.EIz : 0,
            2 => stiff_II != null ? stiff_II.EIz : 0,
            3 => stiff?.EIz ?? 0,
            _ => 0,
        };
        public double EAx => index switch
        {
            0 => EAxl,
            1 => stiff_I != null ? stiff_I.EAx : 0,
            2 => stiff_II != null ? stiff_II.EAx : 0,
            3 => stiff?.EAx ?? 0,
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
                    // For example, My = 50 and EIy = 25000 give Ry = 0.002; an EIy within the 1e-9
                    // tolerance passed to IsZero yields 0 instead of a division by zero.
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
                    // Axial counterpart of Ry: for example, N = 200 and EAx = 4e6 give 5e-5.
                    result = N / EAx;
                }
                return result;
            }
        }

    }
}

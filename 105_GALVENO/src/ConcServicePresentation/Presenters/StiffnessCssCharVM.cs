/*
 * Presents one row of section characteristics for a single service-load stiffness result; the
 * index picks the linear (0), uncracked (1) or cracked (2) state. The constructor copies the three
 * characteristic sets from ResSLSStiffnessOneCombi and, when asked, replaces each working set with
 * one moved by its own centroid, keeping the unmoved sets alongside. The getters read area and
 * second moments from the working sets but centroid coordinates from the unmoved ones. An index
 * outside 0 to 2 yields an empty label and zeros.
 */
using GALVENO.Analysis;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using Ec2 = GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2;


using PrideZa.Translation;


namespace GALVENO.ConcServicePresentation.Presenters
{
    public class StiffnessCssCharVM
    {
        private readonly ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
        /// <summary>
        /// Row selector: 0 is linear, 1 is uncracked (Chars_I), 2 is cracked (Chars_II).
        /// </summary>
        private readonly int index;

        // Properties for geometric characteristics
        private readonly CI.Geometry2D.ISectModelCalcChar chars_I;
        private readonly CI.Geometry2D.ISectModelCalcChar chars_II;
        private readonly CI.Geometry2D.ISectModelCalcChar linearChars;

        /// <summary>
        /// Unmoved sets are kept so that Cgy and Cgz report the centroid as stored in the result,
        /// whatever move was applied to the working sets.
        /// </summary>
        private readonly CI.Geometry2D.ISectModelCalcChar original_linearChars;
        private readonly CI.Geometry2D.ISectModelCalcChar original_chars_I;
        private readonly CI.Geometry2D.ISectModelCalcChar original_chars_II;

        // Properties for stiffnesses
        private readonly ISectStiffnesses stiff_I;
        private readonly ISectStiffnesses stiff_II;
        private readonly ISectStiffnesses linearStiff;

        /// <summary>
        /// When toCenterOfGravityOfTransformedCSS is false, the working sets stay identical to the
        /// original ones, and a null set stays null so its getters return 0.
        /// </summary>
        public StiffnessCssCharVM(ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, int index, bool toCenterOfGravityOfTransformedCSS)
        {
            this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
            this.index = index;

            original_linearChars = resSLSStiffnessOneCombi.LinearChars;
            original_chars_I = resSLSStiffnessOneCombi.Chars_I;
            original_chars_II = resSLSStiffnessOneCombi.Chars_II;

            linearChars = resSLSStiffnessOneCombi.LinearChars;
            chars_I = resSLSStiffnessOneCombi.Chars_I;
            chars_II = resSLSStiffnessOneCombi.Chars_II;

            linearStiff = resSLSStiffnessOneCombi.LinearStiff;
            stiff_I = resSLSStiffnessOneCombi.Stiff_I;
            stiff_II = resSLSStiffnessOneCombi.Stiff_II;

            if (toCenterOfGravityOfTransformedCSS)
            {
                if (linearChars != null)
                {
                    // Moves the set by its own centroid (Cgy, Cgz); A, Iy and Iz are then read
                    // from the moved set.
                    linearChars = linearChars.GetMoved(new Point(linearChars.Cgy, linearChars.Cgz));
                    // E is copied from the unmoved result set so the moved set carries the same
                    // modulus, whatever GetMoved assigns.
                    linearChars.E = resSLSStiffnessOneCombi.LinearChars.E;
                }
                else
                {
                    // A null set becomes a default-constructed SectModelCalcChar, so the getters
                    // read its default values instead of falling back to 0 through ??.
                    linearChars = new CI.Geometry2D.SectModelCalcChar();
                }

                if (chars_I != null)
                {
                    chars_I = chars_I.GetMoved(new Point(chars_I.Cgy, chars_I.Cgz));
                    chars_I.E = resSLSStiffnessOneCombi.Chars_I.E;
                }
                else
                {
                    chars_I = new CI.Geometry2D.SectModelCalcChar();
                }

                if (chars_II != null)
                {
                    chars_II = chars_II.GetMoved(new Point(chars_II.Cgy, chars_II.Cgz));
                    chars_II.E = resSLSStiffnessOneCombi.Chars_II.E;
                }
                else
                {
                    chars_II = new CI.Geometry2D.SectModelCalcChar();
                }
            }
        }

        public string TableStiffnessType
        {
            get
            {
                // The cracked row appends the combination's short name in parentheses after the
                // cracked label.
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
                    default:
                        return string.Empty;
                }
            }
        }


        public double AlfaE => resSLSStiffnessOneCombi.BaseAlfaE;
        /// <summary>
        /// Neutral-axis depth comes straight from the result (Xu, Xu_I, Xu_II) for each row and is
        /// not affected by the move.
        /// </summary>
        public double Xu => index switch
        {
            0 => resSLSStiffnessOneCombi.Xu,
            1 => resSLSStiffnessOneCombi.Xu_I,
            2 => resSLSStiffnessOneCombi.Xu_II,
            _ => 0,
        };
        public double A => index switch
        {
            0 => linearChars?.A ?? 0,
            1 => chars_I?.A ?? 0,
            2 => chars_II?.A ?? 0,
            _ => 0,
        };
        public double Iy => index switch
        {
            0 => linearChars?.Iy ?? 0,
            1 => chars_I?.Iy ?? 0,
            2 => chars_II?.Iy ?? 0,
            _ => 0,
        };
        public double Iz => index switch
        {
            0 => linearChars?.Iz ?? 0,
            1 => chars_I?.Iz ?? 0,
            2 => chars_II?.Iz ?? 0,
            _ => 0,
        };

        /// <summary>
        /// Reads the unmoved sets, so index 1 with a null Chars_I gives 0 even when the flag put a
        /// default set in the working field.
        /// </summary>
        public double Cgy => index switch
        {
            0 => original_linearChars?.Cgy ?? 0,
            1 => original_chars_I?.Cgy ?? 0,
            2 => original_chars_II?.Cgy ?? 0,
            _ => 0,
        };
        public double Cgz => index switch
        {
            0 => original_linearChars?.Cgz ?? 0,
            1 => original_chars_I?.Cgz ?? 0,
            2 => original_chars_II?.Cgz ?? 0,
            _ => 0,
        };
    }
}

/*
 * Builds cross-sections in a structural model from values read out of MCT text. Most shape methods
 * take the model, a new id, an optional existing cross-section, a material and a parameter list.
 * When no cross-section is passed, they create a new one under the given uid. Otherwise they
 * rebuild the existing one, reusing the resolver id of its first part. The bridge-cell method
 * first parses its four dimension lines and a line of stringer flags, then renames the result.
 * TendonProperties splits a property string with a regex and exposes the first thirteen matches as
 * formatted parts.
 */
namespace StructuralModelTools
{
    using CI.Geometry3D;
    using CI.ServiceTypes;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Load;
    using GALVENO.StructModel.Libraries.Load.LoadCase;
    using GALVENO.StructModel.Libraries.Load.Predefined;
    using GALVENO.StructModel.Libraries.Load.Prestress;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Libraries.Material.Operation;
    using GALVENO.StructModel.Metadata;
    using PrideZa.Diagnostics;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO.StructModel;
    using System.Text.RegularExpressions;

    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Builds a one- or two-cell bridge section. The dimension lines sit at
        /// startindex..startindex+3, the stringer flags at jointIndex, and the name in the first
        /// element.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateBridgeCEL(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, 
                GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<string> textElements, int startindex, int jointIndex, int numCell)
        {
            char separator = ',';
            // Indexes up to startindex+3 are read, so the list needs startindex+4 entries
            // (startindex 2 needs at least 6). With fewer entries, css is returned untouched.
            if (textElements.Count >= startindex + 4)
            {
                // The name is the third comma-separated field of the first element. A first
                // element with fewer than three fields throws here.
                string name = textElements[0].Split(separator)[2];
                // Every dimension value is scaled by unitCoeffLength while it is parsed.
                IList<double> widths = StrToDoubles(textElements[startindex], separator, unitCoeffLength);
                IList<double> topJoins = StrToDoubles(textElements[startindex + 1], separator, unitCoeffLength);
                IList<double> bottomJoins = StrToDoubles(textElements[startindex + 2], separator, unitCoeffLength);
                IList<double> heights = StrToDoubles(textElements[startindex + 3], separator, unitCoeffLength);
                // Three flange flags start false. flagsFlanges_Stringers refers to this same list,
                // so setting it sets both names.
                List<bool> flagsFlanges = new List<bool> { };
                flagsFlanges.Add(false);
                flagsFlanges.Add(false);
                flagsFlanges.Add(false);
                IList<bool> flagsFlanges_Stringers = flagsFlanges;
                // Five edging flags start false. flagsEdging is the same list object, so the
                // create call (given flagsEdging) and the rebuild call (given
                // flagsEdging_Stringers) see identical values.
                List<bool> flagsEdging_Stringers = new List<bool> { };
                flagsEdging_Stringers.Add(false);
                flagsEdging_Stringers.Add(false);
                flagsEdging_Stringers.Add(false);
                flagsEdging_Stringers.Add(false);
                flagsEdging_Stringers.Add(false);
                IList<bool> flagsEdging = flagsEdging_Stringers;
                string[] stingrgerNumbers = textElements[jointIndex].Split(separator);
                // Flags are read only when the joint line has exactly 10 fields. Fields 0 and 1
                // are skipped; fields 2–4 set the three flange flags and fields 5–9 set the five
                // edging flags. Any other field count leaves every flag false.
                if (stingrgerNumbers.Length == 10)
                {
                    int shiftIndex = 2;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsFlanges_Stringers[0] = true;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsFlanges_Stringers[1] = true;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsFlanges_Stringers[2] = true;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsEdging_Stringers[0] = true;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsEdging_Stringers[1] = true;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsEdging_Stringers[2] = true;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsEdging_Stringers[3] = true;
                    if (stingrgerNumbers[shiftIndex++] == Strings.bridgeStringerElem)
                        flagsEdging_Stringers[4] = true;
                }
                // Only numCell 1 or 2 builds geometry. For any other value, css is passed on to
                // the rename as it came in.
                if (numCell == 1)
                {
                    // A new section gets the caller's uid. A rebuild keeps the id of the existing
                    // first part, so that part's identity is preserved.
                    if (css == null)
                        css = structuralModel.CrossSections.CreateHalfCell1(widths, topJoins, bottomJoins, heights, flagsFlanges_Stringers, flagsEdging, mater, uid);
                    else
                        structuralModel.CrossSections.CreateHalfCell1(css: css, topFlange: widths, topSlabThicknesses: topJoins, botSlabThicknesses: bottomJoins,
                            botFlangeThicknesses: heights, flagsFlanges_Stringers: flagsFlanges_Stringers, flagsEdging_Stringers: flagsEdging_Stringers, uid: css.Parts[0].CrossSectionPartResolver.Id);
                }
                else if (numCell == 2)
                {
                    if (css == null)
                        css = structuralModel.CrossSections.CreateHalfCell2(widths, topJoins, bottomJoins, heights, flagsFlanges_Stringers, flagsEdging, mater, uid);
                    else
                        structuralModel.CrossSections.CreateHalfCell2(css, topFlange: widths, topSlabThicknesses: topJoins, botSlabThicknesses: bottomJoins,
                            botFlangeThicknesses: heights, flagsFlanges_Stringers: flagsFlanges_Stringers, flagsEdging_Stringers: flagsEdging_Stringers, uid: css.Parts[0].CrossSectionPartResolver.Id);
                }
                // The name is applied after either branch, so a rebuilt section also takes the
                // name from the text.
                css.UpdateName(name);
            }
            return css;
        }

        /// <summary>
        /// Always creates a new I-beam under uid. Any css passed in is replaced rather than
        /// rebuilt.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateBoxFl(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            // Parameter order is bf1, d, tf, tw, hf1, hf2, so at least six values are required.
            double bf1 = cssParams[0];
            double d = cssParams[1];
            double tf = cssParams[2];
            double tw = cssParams[3];
            double hf1 = cssParams[4];
            double hf2 = cssParams[5];
            // A zero or near-zero hf1 defaults to d - tf. For example, d = 0.5 and tf = 0.02 give
            // hf1 = 0.48.
            if (hf1 < 0.001)
                hf1 = d - tf;
            // A zero or near-zero hf2 defaults to the web thickness tw.
            if (hf2 < 0.001)
                hf2 = tw;
            // These three values are multiplied by 1000 before formatting with
            // Strings.boxFlangeFormat. Note that bf1s is built from tw and hf1s from hf2, whatever
            // the variable names suggest.
            string bf1s = String.Format(Strings.boxFlangeFormat, tw*1000,LocalizationHelper.FormatForTextBox());
            string hf1s = String.Format(Strings.boxFlangeFormat, hf2*1000, LocalizationHelper.FormatForTextBox());
            string tfs = String.Format(Strings.boxFlangeFormat, tf*1000, LocalizationHelper.FormatForTextBox());
            // The remaining width is bf1 - tw - hf2, and the remaining height is hf1 - tf. For
            // example, bf1 = 0.3, tw = 0.01 and hf2 = 0.01 give 0.28. With the hf1 default, the
            // height becomes d - 2·tf.
            css = structuralModel.CrossSections.CreateIBeam(mater, d, bf1s, d, hf1s, bf1 - tw - hf2, tfs, hf1 - tf, uid: uid);
            return css;
        }

        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateBox(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            // Height comes from index 1 and width from index 0, the reverse of their order in the
            // call.
            double d = cssParams[1];
            double bf = cssParams[0];
            double tf = cssParams[2];
            double tw = cssParams[3];
            // The two extra thickness arguments simply repeat tw and tf.
            double hf1 = tw;
            double hf2 = tf;
            if (css == null)
            {
                css = structuralModel.CrossSections.CreateBox(d, bf, tw, hf1, tf, hf2, mater, uid);
            }
            else
            {
                structuralModel.CrossSections.CreateBox(css, d, bf, tw, hf1, tf, hf2, uid: css.Parts.First().CrossSectionPartResolver.Id);
            }
            return css;
        }

        /// <summary>
        /// Only creates a section. An existing css is returned unchanged, and the parameters are
        /// not applied to it.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateOval(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double d = cssParams[1];
            double b = cssParams[0];
            if (css == null)
            {
                css = structuralModel.CrossSections.CreateOval(d, b, mater, uid);
            }
            return css;
        }

        /// <summary>
        /// Ignores cssParams and always produces a circle of fixed size 0.01. Unlike the other
        /// rebuilds, this one passes the material and no part id.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateNumericalCss(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            if (css == null)
            {
                css = structuralModel.CrossSections.CreateCircle(0.01, mater, uid);
            }
            else
            {
                structuralModel.CrossSections.CreateCircle(css, 0.01, mater);
            }
            return css;
        }

        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateRectangle(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double height = cssParams[1];
            double width = cssParams[0];
            // Both dimensions are clamped to a minimum of 0.001, so a zero or negative width from
            // the text becomes 0.001 instead of a degenerate rectangle.
            if (height < 0.001)
                height = 0.001;
            if (width < 0.001)
                width = 0.001;
            if (css == null)
            {
                css = structuralModel.CrossSections.CreateRectangle(height, width, mater, uid);
            }
            else
            {
                structuralModel.CrossSections.CreateRectangle(css, height, width, uid: css.Parts.First().CrossSectionPartResolver.Id);
            }
            return css;
        }

        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateCircle(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double diameter = cssParams[0];
            if (css == null)
            {
                css = structuralModel.CrossSections.CreateCircle(diameter, mater, uid);
            }
            else
            {
                structuralModel.CrossSections.CreateCircle(css, diameter, uid: css.Parts.First().CrossSectionPartResolver.Id);
            }
            return css;
        }

        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreatePipe(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            // The first parameter is halved before it is passed as the tube size, so an input of
            // 0.4 yields 0.2. The second parameter is passed through as the wall thickness.
            double diameter = cssParams[0] * 0.5;
            double thickness = cssParams[1];
            if (css == null)
            {
                css = structuralModel.CrossSections.CreateTube(diameter, thickness, mater, uid);
            }
            else
            {
                structuralModel.CrossSections.CreateTube(css, diameter, thickness, uid: css.Parts.First().CrossSectionPartResolver.Id);
            }
            return css;
        }

        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreatePipeSteel(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            // Same halving as CreatePipe (0.4 becomes 0.2), but the section is built through the
            // steel tube factory.
            double diameter = cssParams[0] * 0.5;
            double thickness = cssParams[1];
            if (css == null)
            {
                css = structuralModel.CrossSections.CreateSteelTube(diameter, thickness, mater, uid);
            }
            else
            {
                structuralModel.CrossSections.CreateSteelTube(css, diameter, thickness, uid: css.Parts.First().CrossSectionPartResolver.Id);
            }
            return css;
        }
        public partial class TendonProperties
        {
            /// <summary>
            /// Holds every match of the tendon pattern for the lifetime of the object. The Part
            /// properties index into it on each access.
            /// </summary>
            private MatchCollection matches;
            public TendonProperties(string tendonPropertiesString, bool failIfLessThen19Matches)
            {
                // RegexOptions.CultureInvariant keeps matching independent of the current culture.
                var regex = new Regex(Strings.tendNumPattern, RegexOptions.CultureInvariant);
                matches = regex.Matches(tendonPropertiesString);

                // Logs the input string, the match count and all matches joined by commas before
                // any count check, so the log also records inputs that are then rejected.
                StructuralModelFromMCT.ideaLogger.LogInformation(string.Format(Strings.tendPropMatches, tendonPropertiesString, matches.Count, string.Join(", ",matches)), null);

                // Without the check, a short string is still accepted. Reading a Part whose index
                // is not below the match count then throws instead.
                if (failIfLessThen19Matches)
                {
                    // When the check is requested, at least 19 matches are needed. With 18 or
                    // fewer, an exception is thrown.
                    if (matches.Count < 19)
                    {
                        throw new Exception(String.Format(Strings.tendPropMatchFail, tendonPropertiesString, matches.Count));
                    }
                } 
            }

            /// <summary>
            /// Each property formats its match again on every read. PartN needs at least N+1
            /// matches, and matches after index 12 are not exposed by any property.
            /// </summary>
            public string Part0 => FormatValue(matches[0].Value);
            public string Part1 => FormatValue(matches[1].Value);
            public string Part2 => FormatValue(matches[2].Value);
            public string Part3 => FormatValue(matches[3].Value);
            public string Part4 => FormatValue(matches[4].Value);
            public string Part5 => FormatValue(matches[5].Value);
            public string Part6 => FormatValue(matches[6].Value);
            public string Part7 => FormatValue(matches[7].Value);
            public string Part8 => FormatValue(matches[8].Value);
            public string Part9 => FormatValue(matches[9].Value);
            public string Part10 => FormatValue(matches[10].Value);
            public string Part11 => FormatValue(matches[11].Value);
            public string Part12 => FormatValue(matches[12].Value);
        }
    }
}

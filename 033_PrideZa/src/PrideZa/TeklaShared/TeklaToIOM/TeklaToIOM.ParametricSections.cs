/*
 * Converts Tekla parametric catalog profiles into OpenModel parameter-based cross sections. Both
 * builders follow one pattern: they create a CrossSectionParameter with the next id from the
 * shared sectionIndex counter, read the catalog row's parameters by position, and scale each value
 * by 0.001. They then hand the geometry to an OpenModelHelpers routine. The chosen outer width and
 * height go back to the caller through the ref arguments, and the branch is picked by the subtype
 * enum's integer code.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using PrideZa.TeklaShared;
using System;
using System.Collections;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Handles only subtype codes 11002 and 11001, and any other code throws CommonException.
        /// The id is taken from sectionIndex before that check, so a rejected profile still
        /// advances the counter.
        /// </summary>
        private CrossSection CreateParametricSectionByHeight(LibraryProfileItem profileItem, Hashtable param,
            Material material, ParametricProfileItem row, ProfileItem.ProfileItemSubTypeEnum profileItemSubType,
            ref double crossSectionWidth, ref double crossSectionHeight)
        {
            var crossSectionParameters = new CrossSectionParameter
            {
                Id = sectionIndex++,
                Material = new ReferenceElement(material),
                Name = profileItem.ProfileName
            };
            // The helpers below fill in crossSectionParameters, and this returned reference is the
            // same object, so their changes show up in the result.
            CrossSection mySection = crossSectionParameters;

            if ((int)profileItemSubType == 11002) //Tess
            {
                // Parameters are read by fixed index, so the row needs at least seven entries. A
                // non-ProfileItemParameter entry becomes null through the as-cast, and its Value
                // access below then throws.
                ProfileItemParameter dim1 = row.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter dim2 = row.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter t1 = row.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter t2 = row.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter r = row.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter rknots = row.aProfileItemParameters[5] as ProfileItemParameter;
                ProfileItemParameter alfa = row.aProfileItemParameters[6] as ProfileItemParameter;

                crossSectionHeight = (double)dim1.Value * 0.001;
                double width = (double)dim2.Value * 0.001;
                double thk_w = (double)t1.Value * 0.001;
                double thk_f = (double)t2.Value * 0.001;
                double rad = (double)r.Value * 0.001;
                double rout = (double)rknots.Value * 0.001;
                double tilt = (double)alfa.Value * 0.001;

                // The reported width is the larger of the two values, so thk_f 0.010 with rout
                // 0.200 gives a width of 0.200.
                crossSectionWidth = Math.Max(thk_f, rout);

                // The depth passed is the height less web thickness and radius. For example, 300,
                // 10 and 15 give 0.3 - (0.010 + 0.015) = 0.275.
                OpenModelHelpers.DefineTaper(crossSectionParameters, thk_f, rout, crossSectionHeight - (thk_w + rad), rout - 2 * (tilt + width), 0.014, 0.014, 0.014);

            }
            else if ((int)profileItemSubType == 11001) //Plate
            {
                ProfileItemParameter dim1 = row.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter dim2 = row.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter dim3 = row.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter dim4 = row.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter dim5 = row.aProfileItemParameters[4] as ProfileItemParameter;

                crossSectionHeight = (double)dim1.Value * 0.001;
                // In this branch the width comes straight from the fourth parameter rather than
                // from a maximum.
                crossSectionWidth = (double)dim4.Value * 0.001;
                double tilt = (double)dim2.Value * 0.001;
                double minimum_thickness = (double)dim3.Value * 0.001;
                double rout = (double)dim5.Value * 0.001;

                // The same width is given for both taper widths. The depth removes the minimum
                // thickness twice, so a height of 0.2 with a thickness of 0.01 gives 0.18.
                OpenModelHelpers.DefineTaper(crossSectionParameters, crossSectionWidth, crossSectionWidth, crossSectionHeight - 2 * minimum_thickness, crossSectionWidth - 2 * (tilt + rout), 0.014, 0.014, 0.014);

            }
            else
            {
                throw new CommonException(string.Format("Section type not supported - {0} - {1}", row.ProfilePrefix, profileItemSubType.ToString()));
            }

            return mySection;
        }

        /// <summary>
        /// Code 15001 builds a circular section, and every other subtype falls through to the
        /// rectangular hollow branch without any check.
        /// </summary>
        private CrossSection CreateParametricSectionByWidth(LibraryProfileItem profileItem, Hashtable param,
            Material material, ParametricProfileItem row, ProfileItem.ProfileItemSubTypeEnum profileItemSubType,
            ref double crossSectionWidth, ref double crossSectionHeight)
        {
            var crossSectionParameters = new CrossSectionParameter
            {
                Id = sectionIndex++,
                Material = new ReferenceElement(material),
                Name = profileItem.ProfileName
            };
            CrossSection mySection = crossSectionParameters;

            if ((int)profileItemSubType == 15001) //CCT
            {
                ProfileItemParameter dim1 = row.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter dim2 = row.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter dim3 = row.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter dim4 = row.aProfileItemParameters[3] as ProfileItemParameter;

                crossSectionHeight = (double)dim1.Value * 0.001;
                double thickness = (double)dim2.Value * 0.001;
                double tilt = (double)dim3.Value * 0.001;
                // Width comes from the fourth parameter and height from the first, and both are
                // passed on in that order below.
                crossSectionWidth = (double)dim4.Value * 0.001;

                // Only parameters 0 to 3 are read here, so a four-entry row is enough for this
                // branch.
                OpenModelHelpers.CircleCrossSection(crossSectionParameters, crossSectionWidth, crossSectionHeight, thickness, 0.001, tilt, false);

            }
            else //RHS
            {
                ProfileItemParameter dim1 = row.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter dim2 = row.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter dim3 = row.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter dim4 = row.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter dim5 = row.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter dim6 = row.aProfileItemParameters[5] as ProfileItemParameter;

                crossSectionHeight = (double)dim1.Value * 0.001;
                double height = (double)dim2.Value * 0.001;
                double width = ((double)dim4.Value * 0.001);
                double r2 = (double)dim6.Value * 0.001;

                // The width is the larger of the sixth and fourth parameters, so r2 0.05 with
                // width 0.12 gives 0.12.
                crossSectionWidth = Math.Max(r2, width);
                OpenModelHelpers.RectHollowCrossSection(crossSectionParameters, crossSectionWidth, crossSectionHeight, height, 0.001, false);
            }

            // Both branches have assigned the ref width and height by this point, so the caller
            // always sees values for the returned section.
            return mySection;
        }
    }
}

/*
 * Converts a Tekla parametric catalog profile into a new IOM cross-section. The section is
 * returned, and two derived dimensions are passed back through ref arguments. Both methods follow
 * the same path. They take the next id from the shared sectionIndex counter and advance it, then
 * attach the material id and catalog name. They then read the profile's parameters by position,
 * scale most of them by 0.001 and hand them to GetCHSParameters. The profile subtype picks which
 * positional layout is read, and because each call consumes one id, the order of calls decides
 * which section gets which id.
 */
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using PrideZa.TeklaShared.TeklaToIOM;
using PrideZa.TeklaShared.TeklaUtilities;
using System.Collections;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToIOM
{
	/// <summary>
	/// Class for converting Tekla objects to IOM
	/// </summary>
	public partial class TeklaToIOM
	{
        #region Private methods

        /// <summary>
        /// Builds a section using either the EB layout or the general layout, chosen by subType. L
        /// and D are overwritten on every call, so the caller only ever sees the values from the
        /// latest section.
        /// </summary>
        CrossSection GetNewCHSSection(LibraryProfileItem libraryProfileItem, Hashtable profileParams, Material material, ParametricProfileItem profileItem, ProfileItem.ProfileItemSubTypeEnum subType, ref double D, ref double L)
        {
            CrossSectionParameter crosssection = new CrossSectionParameter();
            // The id is taken before the increment, so with sectionIndex at 3 this section gets id
            // 3 and the next call gets 4.
            crosssection.SetId(sectionIndex);
            sectionIndex++;
            crosssection.SetMaterialReference(TeklaToIOM.GetMaterialId(material));
            crosssection.SetName(TeklaToIOM.GetName(libraryProfileItem));

            // The EB layout reads six parameters at positions 0 to 5, so profileItem must hold at
            // least that many or the index access fails.
            if (subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_EB)
            {
                ProfileItemParameter H1 = ((profileItem.aProfileItemParameters[0]) as ProfileItemParameter);
                ProfileItemParameter H2 = ((profileItem.aProfileItemParameters[1]) as ProfileItemParameter);
                ProfileItemParameter H3 = ((profileItem.aProfileItemParameters[2]) as ProfileItemParameter);
                ProfileItemParameter T = ((profileItem.aProfileItemParameters[3]) as ProfileItemParameter);
                ProfileItemParameter B1 = ((profileItem.aProfileItemParameters[4]) as ProfileItemParameter);
                ProfileItemParameter B2 = ((profileItem.aProfileItemParameters[5]) as ProfileItemParameter);
                // Each raw value is scaled by 0.001, so H1 of 500 gives L = 0.5 and T of 10 gives
                // D = 0.01.
                L = AssemblyTypecasting.ConvertTo<double>(H1) * 0.001;
                double h2 = AssemblyTypecasting.ConvertTo<double>(H2) * 0.001;
                var h3 = AssemblyTypecasting.ConvertTo<double>(H3) * 0.001;
                D = AssemblyTypecasting.ConvertTo<double>(T) * 0.001;
                double b1 = AssemblyTypecasting.ConvertTo<double>(B1);
                double b2 = AssemblyTypecasting.ConvertTo<double>(B2);
                // h2 and h3 go into the same argument slots that the general branch fills with h
                // and b.
                TeklaToIOM.GetCHSParameters(crosssection, L, D, h2, h3);
            }
            else
            {
                // The general layout reads eight parameters at fixed positions 0 to 7, so a
                // profile whose parameters come in a different order yields mismatched dimensions.
                ProfileItemParameter H = (profileItem.aProfileItemParameters[0] as ProfileItemParameter);
                ProfileItemParameter B = (profileItem.aProfileItemParameters[1] as ProfileItemParameter);
                ProfileItemParameter SIDE = (profileItem.aProfileItemParameters[2] as ProfileItemParameter);
                ProfileItemParameter LIP = (profileItem.aProfileItemParameters[3] as ProfileItemParameter);
                ProfileItemParameter O = (profileItem.aProfileItemParameters[4] as ProfileItemParameter);
                ProfileItemParameter Y = (profileItem.aProfileItemParameters[5] as ProfileItemParameter);
                ProfileItemParameter R = (profileItem.aProfileItemParameters[6] as ProfileItemParameter);
                ProfileItemParameter r = (profileItem.aProfileItemParameters[7] as ProfileItemParameter);
                L = AssemblyTypecasting.ConvertTo<double>(H) * 0.001;
                double h = AssemblyTypecasting.ConvertTo<double>(B) * 0.001;
                double b = AssemblyTypecasting.ConvertTo<double>(SIDE) * 0.001;
                double lip = AssemblyTypecasting.ConvertTo<double>(LIP) * 0.001;
                double o = AssemblyTypecasting.ConvertTo<double>(O) * 0.001;
                var y = AssemblyTypecasting.ConvertTo<double>(Y) * 0.001;
                var R2 = AssemblyTypecasting.ConvertTo<double>(R) * 0.001;
                double r2 = AssemblyTypecasting.ConvertTo<double>(r) * 0.001;
                // Here D is not read directly but derived by InnerDOfPipe from the scaled r and
                // LIP values, so r of 5 and LIP of 3 enter as 0.005 and 0.003.
                D = TeklaToIOM.InnerDOfPipe(r2, lip);

                TeklaToIOM.GetCHSParameters(crosssection, L, D, h, b);
            }

            return crosssection;
        }

        /// <summary>
        /// Follows the same construction as GetNewCHSSection, with a BF layout in place of EB, and
        /// writes cs_D and cs_L back to the caller.
        /// </summary>
        CrossSection GetNewSectionFromCatalog(LibraryProfileItem libraryProfileItem, Hashtable profileParams, Material material, ParametricProfileItem profileItem, ProfileItem.ProfileItemSubTypeEnum subType, ref double cs_D, ref double cs_L)
        {
            CrossSectionParameter crosssection = new CrossSectionParameter();
            crosssection.SetId(sectionIndex);
            sectionIndex++;
            crosssection.SetMaterialReference(TeklaToIOM.GetMaterialId(material));
            crosssection.SetName(TeklaToIOM.GetName(libraryProfileItem));
            // The BF layout reads five parameters at positions 0 to 4, so profileItem must hold at
            // least five entries.
            if (subType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_BF)
            {
                ProfileItemParameter H1 = ((profileItem.aProfileItemParameters[0]) as ProfileItemParameter);
                ProfileItemParameter H2 = ((profileItem.aProfileItemParameters[1]) as ProfileItemParameter);
                ProfileItemParameter H3 = ((profileItem.aProfileItemParameters[2]) as ProfileItemParameter);
                ProfileItemParameter T = ((profileItem.aProfileItemParameters[3]) as ProfileItemParameter);
                ProfileItemParameter B1 = ((profileItem.aProfileItemParameters[4]) as ProfileItemParameter);
                cs_L = AssemblyTypecasting.ConvertTo<double>(H1) * 0.001;
                double h2 = AssemblyTypecasting.ConvertTo<double>(H2) * 0.001;
                var h3 = AssemblyTypecasting.ConvertTo<double>(H3);
                cs_D = AssemblyTypecasting.ConvertTo<double>(T) * 0.001;
                double cs_B = AssemblyTypecasting.ConvertTo<double>(B1) * 0.001;
                // The scaled B1 takes the fourth dimension slot, so B1 of 200 passes 0.2 to
                // GetCHSParameters.
                TeklaToIOM.GetCHSParameters(crosssection, cs_L, cs_D, h2, cs_B);
            }
            else
            {
                // This layout reads seven parameters at positions 0 to 6, one fewer than the
                // general branch of GetNewCHSSection.
                ProfileItemParameter cs_H = ((profileItem.aProfileItemParameters[0]) as ProfileItemParameter);
                ProfileItemParameter cs_B = ((profileItem.aProfileItemParameters[1]) as ProfileItemParameter);
                ProfileItemParameter cs_SIDE = ((profileItem.aProfileItemParameters[2]) as ProfileItemParameter);
                ProfileItemParameter cs_LIP = ((profileItem.aProfileItemParameters[3]) as ProfileItemParameter);
                ProfileItemParameter cs_O = ((profileItem.aProfileItemParameters[4]) as ProfileItemParameter);
                ProfileItemParameter cs_Y = ((profileItem.aProfileItemParameters[5]) as ProfileItemParameter);
                ProfileItemParameter cs_R = ((profileItem.aProfileItemParameters[6]) as ProfileItemParameter);
                cs_L = AssemblyTypecasting.ConvertTo<double>(cs_H) * 0.001;
                double cs_h = AssemblyTypecasting.ConvertTo<double>(cs_B) * 0.001;
                double cs_b = AssemblyTypecasting.ConvertTo<double>(cs_SIDE);
                double cs_lip = AssemblyTypecasting.ConvertTo<double>(cs_LIP) * 0.001;
                double cs_o = AssemblyTypecasting.ConvertTo<double>(cs_O);
                var cs_y = AssemblyTypecasting.ConvertTo<double>(cs_Y) * 0.001;
                var cs_R2 = AssemblyTypecasting.ConvertTo<double>(cs_R) * 0.001;
                // cs_D is derived from the scaled Y and LIP values rather than read directly, and
                // cs_R2 fills the last dimension slot of GetCHSParameters.
                cs_D = TeklaToIOM.InnerDOfPipe(cs_y, cs_lip);
                TeklaToIOM.GetCHSParameters(crosssection, cs_L, cs_D, cs_h, cs_R2);
            }

            // The section comes back with id, material and name already set, while cs_D and cs_L
            // reach the caller through the ref arguments.
            return crosssection;
        }

        #endregion
    }
}

// Stand-in for Tekla Structures' profile catalog items (host API, not served): items are found by name in the
// stand-in catalog, which holds what was inserted into it.
using System.Collections;
using System.Collections.Generic;

namespace Tekla.Structures.Catalogs
{
    public abstract class ProfileItem
    {
        internal static readonly Dictionary<string, ProfileItem> Catalog = new Dictionary<string, ProfileItem>();

        public string ProfileName { get; set; } = "";
        public ProfileItemTypeEnum ProfileItemType { get; set; } = ProfileItemTypeEnum.PROFILE_UNKNOWN;
        public ProfileItemSubTypeEnum ProfileItemSubType { get; set; }
        public ArrayList aProfileItemParameters { get; set; } = new ArrayList();
        public string ProfilePrefix { get; set; } = "";
        public ProfileItemTypeEnum ProfileType => ProfileItemType;
        public ProfileItemSubTypeEnum ProfileSubType => ProfileItemSubType;
        public ArrayList GetParameterList() => aProfileItemParameters;

        public bool Insert() { Catalog[ProfileName] = this; return true; }

        /// <summary>Finds the named profile in the catalog and takes its data; false when it is not there.</summary>
        public bool Select(string profileName)
        {
            if (profileName == null || !Catalog.TryGetValue(profileName, out var found) || !GetType().IsInstanceOfType(found)) return false;
            ProfileName = found.ProfileName;
            ProfileItemType = found.ProfileItemType;
            ProfileItemSubType = found.ProfileItemSubType;
            ProfilePrefix = found.ProfilePrefix;
            aProfileItemParameters = new ArrayList(found.aProfileItemParameters);
            return true;
        }

        public enum ProfileItemTypeEnum
        {
            PROFILE_UNKNOWN, PROFILE_I, PROFILE_L, PROFILE_Z, PROFILE_U, PROFILE_PL, PROFILE_D, PROFILE_PD, PROFILE_P,
            PROFILE_C, PROFILE_T, PROFILE_HK, PROFILE_ZZ, PROFILE_CW, PROFILE_EW, PROFILE_CC, PROFILE_CU,
            PROFILE_EB, PROFILE_EC, PROFILE_ED, PROFILE_EE, PROFILE_EF, PROFILE_EZ, PROFILE_HI, PROFILE_HIP, PROFILE_HTP,
            PROFILE_HQB, PROFILE_BF, PROFILE_SPD, PROFILE_PHI, PROFILE_ELP, PROFILE_USER_DEFINED, PROFILETYPE_PARAMETRIC,
        }

        public enum ProfileItemSubTypeEnum { PROFILE_UNKNOWN, PROFILE_BF, PROFILE_EB, TRAPEZOID }
    }

    public class LibraryProfileItem : ProfileItem { }

    public class ParametricProfileItem : ProfileItem { }

    public class ProfileItemParameter
    {
        public string Property { get; set; } = "";
        public string Symbol { get; set; } = "";
        public double Value { get; set; }
        public string StringValue { get; set; } = "";
    }
}

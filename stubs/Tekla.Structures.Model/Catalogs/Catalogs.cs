// Stand-in for Tekla Structures' catalogs (host API, not served): the profile, material and rebar catalogs.
// The host's catalog is in no file here: items are those added to the stand-in's lists, and the catalog
// connection is there only when the stand-in model is open.
using System.Collections;
using System.Collections.Generic;

namespace Tekla.Structures.Catalogs
{
    public class CatalogHandler
    {
        public static List<MaterialItem> Materials { get; } = new List<MaterialItem>();
        public static List<RebarItem> Rebars { get; } = new List<RebarItem>();

        public bool GetConnectionStatus() => new Model.Model().GetConnectionStatus();
        public MaterialItemEnumerator GetMaterialItems() => new MaterialItemEnumerator(Materials);
        public RebarItemEnumerator GetRebarItems() => new RebarItemEnumerator(Rebars);
    }

    public class CatalogEnumerator<T> : Solid.ItemEnumerator<T> where T : class
    {
        private readonly int size;
        internal CatalogEnumerator(IList<T> items) : base(items) { size = items.Count; }
        public int GetSize() => size;
    }

    public class MaterialItemEnumerator : CatalogEnumerator<MaterialItem> { internal MaterialItemEnumerator(IList<MaterialItem> m) : base(m) { } }
    public class RebarItemEnumerator : CatalogEnumerator<RebarItem> { internal RebarItemEnumerator(IList<RebarItem> r) : base(r) { } }

    public class MaterialItem
    {
        public enum MaterialItemTypeEnum { MATERIAL_UNKNOWN, MATERIAL_STEEL, MATERIAL_CONCRETE, MATERIAL_REBAR }

        public string MaterialName { get; set; } = "";
        public MaterialItemTypeEnum Type { get; set; }
    }

    public class RebarItem
    {
        public string Grade { get; set; } = "";
        public string Size { get; set; } = "";
        public string Usage { get; set; } = "";
    }

    public class ProfileItem
    {
        public enum ProfileItemTypeEnum { PROFILE_UNKNOWN, PROFILE_I, PROFILE_L, PROFILE_Z, PROFILE_U, PROFILE_PL, PROFILE_D, PROFILE_PD, PROFILE_P, PROFILE_C, PROFILE_T, PROFILE_HK, PROFILE_HQ, PROFILE_ZZ, PROFILE_CC, PROFILE_CW, PROFILE_CU, PROFILE_EB, PROFILE_BF, PROFILE_SPD, PROFILE_EC, PROFILE_ET, PROFILE_USER_DEFINED, PROFILETYPE_PARAMETRIC }
        public enum ProfileItemSubTypeEnum { PROFILE_UNKNOWN }

        public string ProfileName { get; set; } = "";
        public ProfileItemTypeEnum ProfileItemType { get; set; }
        public ProfileItemSubTypeEnum ProfileItemSubType { get; set; }
        public ArrayList aProfileItemParameters { get; set; } = new ArrayList();
    }

    public class ProfileItemParameter
    {
        public string Property { get; set; } = "";
        public string Symbol { get; set; } = "";
        public double Value { get; set; }
    }

    public class LibraryProfileItem : ProfileItem
    {
        public static List<LibraryProfileItem> Library { get; } = new List<LibraryProfileItem>();

        public bool Select(string profileName)
        {
            var found = Library.Find(p => p.ProfileName == profileName);
            if (found == null)
                return false;
            ProfileName = found.ProfileName;
            ProfileItemType = found.ProfileItemType;
            ProfileItemSubType = found.ProfileItemSubType;
            aProfileItemParameters = found.aProfileItemParameters;
            return true;
        }
    }

    public class ParametricProfileItem : ProfileItem
    {
        public static List<ParametricProfileItem> Library { get; } = new List<ParametricProfileItem>();
        public string ProfilePrefix { get; set; } = "";

        public bool Select(string prefix)
        {
            var found = Library.Find(p => p.ProfilePrefix == prefix);
            if (found == null)
                return false;
            ProfilePrefix = found.ProfilePrefix;
            ProfileItemType = found.ProfileItemType;
            ProfileItemSubType = found.ProfileItemSubType;
            aProfileItemParameters = found.aProfileItemParameters;
            return true;
        }
    }
}

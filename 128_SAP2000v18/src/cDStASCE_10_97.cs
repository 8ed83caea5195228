/*
 * Reads and writes doubles indexed by int Item: preferences take no name, overwrites take a Name.
 * SetOverwrite has an optional eItemType scope, defaulting to Objects, in place of ProgDet.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("8c493a28-cf8d-4f82-85ad-017605658f51")]
    public interface cDStASCE_10_97
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int GetPreference(int Item, ref double Value);
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int SetPreference(int Item, double Value);
    }
}

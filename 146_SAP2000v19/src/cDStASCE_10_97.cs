/*
 * COM interface, fixed by its GUID, that reads and writes overwrite values per Name and Item, and
 * preference values per Item. cDesignSteel.ASCE_10_97 hands it out.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("333bfdf4-b67b-43bc-9a65-b6f51ec8b5e7")]
    public interface cDStASCE_10_97
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int GetPreference(int Item, ref double Value);
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int SetOverwrite(string Name, int Item, double Value, SAP2000v19.eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int SetPreference(int Item, double Value);
    }
}

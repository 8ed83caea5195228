/*
 * Four COM members for int-selected preference values and per-Name overwrites. SetOverwrite has
 * DispId 3 and SetPreference has 4, the reverse of cDAlAA_ASD_2000, so the IDs cannot be inferred
 * from the member names.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("a05281d4-e58d-4c0c-bb2e-d12b0fb9a2af")]
    public interface cDAlAA_LRFD_2000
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

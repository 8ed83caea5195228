/*
 * COM interface, bound by its GUID, that reads and writes numeric overwrites keyed by a Name and
 * an Item number, and numeric preferences keyed by Item alone. cDesignSteel.AISC_LRFD93 returns
 * it.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("934dff10-859c-4dc0-a585-2550a947b25b")]
    public interface cDStAISC_LRFD93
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

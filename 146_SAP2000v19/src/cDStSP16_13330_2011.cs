/*
 * COM interface, fixed by its GUID, that gets and sets numeric overwrites keyed by a Name and an
 * Item number, and numeric preferences keyed by Item alone.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("775ca2fb-e150-4579-8f6f-89e8afc4437b")]
    public interface cDStSP16_13330_2011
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

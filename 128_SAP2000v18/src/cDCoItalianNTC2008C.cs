/*
 * A COM contract, fixed by its Guid, for int-keyed double preferences and per-Name overwrites.
 * SetOverwrite takes an optional eItemType where GetOverwrite instead returns ProgDet.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("2a72ac55-ff36-4775-b8c6-e9c8748cfe2e")]
    public interface cDCoItalianNTC2008C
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

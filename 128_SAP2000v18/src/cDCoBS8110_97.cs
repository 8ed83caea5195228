/*
 * A COM contract, identified by its Guid, for int-keyed double preferences and per-Name
 * overwrites. GetOverwrite's ProgDet has no counterpart in SetOverwrite, which takes an optional
 * eItemType instead.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("9048cdb3-e1b1-472c-a73e-e1ef05bf97a3")]
    public interface cDCoBS8110_97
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

/*
 * Reads and writes doubles indexed by int Item: preferences take no name, while overwrites take a
 * Name. SetOverwrite has an optional eItemType scope, defaulting to Objects, in place of a ProgDet
 * flag.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("d112f282-b63d-453d-8420-e506334570bf")]
    public interface cDCoACI318_11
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

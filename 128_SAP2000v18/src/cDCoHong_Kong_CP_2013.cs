/*
 * Reads and writes doubles indexed by int Item: preferences take no name, overwrites take a Name.
 * SetOverwrite adds an eItemType scope defaulting to Objects instead of returning any flag.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("e396d745-c225-49a8-bd55-97c8ae736cbe")]
    public interface cDCoHong_Kong_CP_2013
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

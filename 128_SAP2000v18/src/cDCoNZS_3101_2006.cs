/*
 * Pairs get and set calls for int-selected preferences and for Name-bound overwrites.
 * SetOverwrite's ItemType is optional, and a C# caller that leaves it out compiles in
 * eItemType.Objects.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("b1adb2ea-78a1-43a2-a87a-26abe166db40")]
    public interface cDCoNZS_3101_2006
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

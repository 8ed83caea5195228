/*
 * Pairs get and set calls for int-selected preference values and for Name-bound overwrites.
 * Omitting ItemType in SetOverwrite makes a C# caller compile in eItemType.Objects.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("f168d5c4-7cda-4abd-a8bf-687fb092bde3")]
    public interface cDCoChinese_2010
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

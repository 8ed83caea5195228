/*
 * COM interface with four members that read and write double values selected by an int Item,
 * either as preferences or as overwrites for a Name. Only GetOverwrite returns ProgDet. Here
 * SetPreference has DispId 3 and SetOverwrite has 4.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("2b39788c-24d8-438c-92c9-84f44bae58ba")]
    public interface cDAlAA_ASD_2000
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int GetPreference(int Item, ref double Value);
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int SetPreference(int Item, double Value);
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType = eItemType.Objects);
    }
}

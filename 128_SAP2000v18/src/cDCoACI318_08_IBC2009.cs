/*
 * Four DispId-tagged members read and write doubles chosen by an int Item, either without a name
 * (preferences) or for a given Name (overwrites). GetOverwrite also passes back ProgDet by ref.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("10860c09-ba56-4b94-a230-21d584634355")]
    public interface cDCoACI318_08_IBC2009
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

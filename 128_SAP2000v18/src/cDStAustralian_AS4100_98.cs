/*
 * DispIds are GetOverwrite 1, GetPreference 2, SetOverwrite 3 and SetPreference 4. Values return
 * by ref from the two gets and are passed by value into the two sets.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("0785e30d-686e-408f-a74a-8dbd221661fa")]
    public interface cDStAustralian_AS4100_98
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

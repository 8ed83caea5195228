/*
 * GetPreference and SetPreference exchange a double for an int Item, and GetOverwrite and
 * SetOverwrite do the same for a named item. Only the getter returns the bool ProgDet.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("226960f9-f4dd-42a6-8089-a6c26ca97016")]
    public interface cDCdAISI_ASD96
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

/*
 * COM interface with four numeric settings calls: the overwrite pair addresses a named item by
 * Item number, and the preference pair takes only Item.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("79a697e3-ba51-418e-8fec-9e400b1ee859")]
    public interface cDStAISC360_05_IBC2006 {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType = eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }
}

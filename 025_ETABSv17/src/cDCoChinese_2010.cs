/*
 * COM interface pairing per-item overwrites, which also report a ProgDet flag when read, with
 * preferences keyed by Item alone; all four calls return an int.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("e2939be5-823a-4578-8632-6d6aab744ba1")]
    public interface cDCoChinese_2010 {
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

/*
 * COM interface exposing numeric overwrite and preference access by Item. Reading an overwrite
 * also returns ProgDet, which writing does not accept.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("1104fbba-3b84-466b-a62e-25b12f83ab03")]
    public interface cDCoHong_Kong_CP_2013 {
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

/*
 * Reads and writes design overwrites per Name and Item and preferences per Item, each as one
 * double, through COM dispatch IDs 1 to 4.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("2a70e629-b26d-4eb9-a8b7-38ddec59d6f7")]
    public interface cDStEurocode_3_2005 {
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

/*
 * COM interface exposing numeric overwrite and preference access by Item. Reading an overwrite
 * also returns ProgDet, which writing does not accept.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("18cd9bd5-4ffe-442b-8e48-b947028a604e")]
    public interface cDStAustralian_AS4100_98 {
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

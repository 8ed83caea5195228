/*
 * COM interface shaped like the other design code interfaces, except that every overwrite and
 * preference value travels as a textValue plus numericValue pair instead of a single double.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("87d11afb-9f99-4a35-8ed3-aaf085b72fa8")]
    public interface cDStItalianNTC2018S {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref string textValue, ref double numericValue, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref string textValue, ref double numericValue);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, string textValue, double numericValue, eItemType ItemType = eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, string textValue, double numericValue);
    }
}

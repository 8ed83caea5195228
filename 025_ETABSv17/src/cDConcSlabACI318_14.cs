/*
 * COM interface with one read call that returns a preference as both text and a number.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("4600310d-eb61-4a8e-8dcf-4deeeca902b1")]
    public interface cDConcSlabACI318_14 {
        [DispId(1)]
        int GetPreference(int Item, ref string textValue, ref double numericValue);
    }
}

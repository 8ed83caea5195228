/*
 * Sealed class whose sole static field of its type is never set, so null.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class TextFileCollection
    {
        internal static readonly TextFileCollection lastContainer;
    }
}

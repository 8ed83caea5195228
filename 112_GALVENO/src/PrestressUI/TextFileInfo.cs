/*
 * Declares only a static readonly field of this type, defaulting to null.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class TextFileInfo
    {
        protected internal static readonly TextFileInfo lastContainer;
    }
}

/*
 * Sealed class; its one static self-typed field stays at default null.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class TextFileSerializer
    {
        protected internal static readonly TextFileSerializer lastContainer;
    }
}

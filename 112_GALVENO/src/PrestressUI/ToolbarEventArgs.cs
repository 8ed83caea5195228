/*
 * Sealed class exposing one static readonly field of its type, always null.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class ToolbarEventArgs
    {
        internal static readonly ToolbarEventArgs lastContainer;
    }
}

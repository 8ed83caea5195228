/*
 * Holds a single static readonly instance field with no initializer, so null.
 */
namespace GALVENO.PrestressUI
{
    internal sealed class ToolbarConverter
    {
        internal static readonly ToolbarConverter lastContainer;
    }
}

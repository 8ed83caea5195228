/*
 * Sealed class holding only a static readonly field that nothing assigns.
 */
namespace DRDModeler
{
    internal sealed class OptionsActionDesigner
    {
        protected internal static readonly OptionsActionDesigner lastNode;
    }
}

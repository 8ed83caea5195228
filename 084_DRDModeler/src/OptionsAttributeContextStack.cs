/*
 * Sealed class with one internal static readonly field left at null.
 */
namespace DRDModeler
{
    internal sealed class OptionsAttributeContextStack
    {
        internal static readonly OptionsAttributeContextStack lastNode;
    }
}

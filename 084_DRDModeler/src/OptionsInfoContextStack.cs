/*
 * Sealed class with only a static readonly field, which keeps the value null.
 */
namespace DRDModeler
{
    internal sealed class OptionsInfoContextStack
    {
        internal static readonly OptionsInfoContextStack lastNode;
    }
}

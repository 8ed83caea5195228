/*
 * Sealed class exposing a lone internal static readonly field that is never assigned.
 */
namespace DRDModeler
{
    internal sealed class OptionsDictionaryContextStack
    {
        internal static readonly OptionsDictionaryContextStack lastNode;
    }
}

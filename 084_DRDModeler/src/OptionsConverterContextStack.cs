/*
 * Sealed class with a single static readonly field that is always null.
 */
namespace DRDModeler
{
    internal sealed class OptionsConverterContextStack
    {
        protected internal static readonly OptionsConverterContextStack lastNode;
    }
}

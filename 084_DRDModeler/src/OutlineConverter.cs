/*
 * Two sealed classes, each holding an internal static readonly self-typed field that remains null.
 */
namespace DRDModeler
{
    internal sealed class OutlineConverterActionDesigner
    {
        internal static readonly OutlineConverterActionDesigner lastNode;
    }

    internal sealed class OutlineConverterContextStack
    {
        internal static readonly OutlineConverterContextStack lastNode;
    }
}

/*
 * Two sealed classes, each with an internal static readonly self-typed field that nothing assigns.
 */
namespace DRDModeler
{
    internal sealed class OutlineManagerActionDesigner
    {
        internal static readonly OutlineManagerActionDesigner lastNode;
    }

    internal sealed class OutlineManagerContextStack
    {
        internal static readonly OutlineManagerContextStack lastNode;
    }
}

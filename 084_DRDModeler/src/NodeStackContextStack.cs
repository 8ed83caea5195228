/*
 * One sealed class with an internal static readonly field that is always null.
 */
namespace DRDModeler
{
    internal sealed class NodeStackContextStack
    {
        internal static readonly NodeStackContextStack lastNode;
    }
}

/*
 * One sealed class; its static readonly lastNode field is never assigned.
 */
namespace DRDModeler
{
    internal sealed class NodeConverterContextStack
    {
        protected internal static readonly NodeConverterContextStack lastNode;
    }
}

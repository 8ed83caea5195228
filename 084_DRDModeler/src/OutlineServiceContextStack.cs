/*
 * Declares a sealed class with one static readonly field that is never assigned.
 */
namespace DRDModeler
{
    internal sealed class OutlineServiceContextStack
    {
        internal static readonly OutlineServiceContextStack lastNode;
    }
}

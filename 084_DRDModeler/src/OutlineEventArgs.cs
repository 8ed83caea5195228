/*
 * Two sealed classes, each with a lone static readonly field of its own type, left null.
 */
namespace DRDModeler
{
    internal sealed class OutlineEventArgsActionDesigner
    {
        protected internal static readonly OutlineEventArgsActionDesigner lastNode;
    }

    internal sealed class OutlineEventArgsContextStack
    {
        internal static readonly OutlineEventArgsContextStack lastNode;
    }
}

/*
 * Two sealed classes; the context-stack class has two static readonly self-typed fields, lastNode
 * and idCollection, and every field here stays null.
 */
namespace DRDModeler
{
    internal sealed class NetworkTreeActionDesigner
    {
        protected internal static readonly NetworkTreeActionDesigner lastNode;
    }

    internal sealed class NetworkTreeContextStack
    {
        protected internal static readonly NetworkTreeContextStack lastNode;
        internal static readonly NetworkTreeContextStack idCollection;
    }
}

/*
 * Two sealed classes each hold a single static readonly field of their own type; none is assigned.
 */
namespace DRDModeler
{
    internal sealed class NetworkOptionsActionDesigner
    {
        protected internal static readonly NetworkOptionsActionDesigner lastNode;
    }

    internal sealed class NetworkOptionsContextStack
    {
        internal static readonly NetworkOptionsContextStack lastNode;
    }
}

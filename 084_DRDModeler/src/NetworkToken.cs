/*
 * Two sealed classes; since lastNode has no initializer in either, reading it always yields null.
 */
namespace DRDModeler
{
    internal sealed class NetworkTokenActionDesigner
    {
        protected internal static readonly NetworkTokenActionDesigner lastNode;
    }

    internal sealed class NetworkTokenContextStack
    {
        protected internal static readonly NetworkTokenContextStack lastNode;
    }
}

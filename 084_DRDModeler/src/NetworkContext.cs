/*
 * Three sealed classes, each holding only a static readonly field of its own type that nothing
 * assigns, so each one reads as null.
 */
namespace DRDModeler
{
    internal sealed class NetworkContextActionDesigner
    {
        protected internal static readonly NetworkContextActionDesigner lastNode;
    }

    internal sealed class NetworkContextContextStack
    {
        internal static readonly NetworkContextContextStack lastNode;
    }

    internal sealed class NetworkContextStack
    {
        protected internal static readonly NetworkContextStack lastNode;
    }
}

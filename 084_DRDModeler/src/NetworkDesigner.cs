/*
 * Pairs two empty sealed classes; each exposes one static readonly field of its own type that is
 * always null.
 */
namespace DRDModeler
{
    internal sealed class NetworkDesignerActionDesigner
    {
        protected internal static readonly NetworkDesignerActionDesigner lastNode;
    }

    internal sealed class NetworkDesignerContextStack
    {
        internal static readonly NetworkDesignerContextStack lastNode;
    }
}

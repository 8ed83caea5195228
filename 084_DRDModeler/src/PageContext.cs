/*
 * Three sealed classes, each declaring only a static readonly lastNode field of its own type; with
 * no initializers, all three stay null.
 */
namespace DRDModeler
{
    internal sealed class PageContextActionDesigner
    {
        internal static readonly PageContextActionDesigner lastNode;
    }

    internal sealed class PageContextContextStack
    {
        protected internal static readonly PageContextContextStack lastNode;
    }

    internal sealed class PageContextStack
    {
        protected internal static readonly PageContextStack lastNode;
    }
}

/*
 * Declares two sealed classes; each carries one static readonly lastNode field, and nothing here
 * assigns it.
 */
namespace DRDModeler
{
    internal sealed class OutlineDesignerActionDesigner
    {
        protected internal static readonly OutlineDesignerActionDesigner lastNode;
    }

    internal sealed class OutlineDesignerContextStack
    {
        protected internal static readonly OutlineDesignerContextStack lastNode;
    }
}

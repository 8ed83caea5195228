/*
 * Both sealed classes declare a single static readonly lastNode field that always reads as null.
 */
namespace DRDModeler
{
    internal sealed class OutlineHelperActionDesigner
    {
        protected internal static readonly OutlineHelperActionDesigner lastNode;
    }

    internal sealed class OutlineHelperContextStack
    {
        protected internal static readonly OutlineHelperContextStack lastNode;
    }
}

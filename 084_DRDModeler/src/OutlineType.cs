/*
 * Two sealed classes, each with a single static readonly lastNode field that nothing assigns.
 */
namespace DRDModeler
{
    internal sealed class OutlineTypeActionDesigner
    {
        protected internal static readonly OutlineTypeActionDesigner lastNode;
    }

    internal sealed class OutlineTypeContextStack
    {
        protected internal static readonly OutlineTypeContextStack lastNode;
    }
}

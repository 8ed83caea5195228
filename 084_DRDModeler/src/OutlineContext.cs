/*
 * Three sealed classes, each declaring only a static readonly lastNode field of its own type; none
 * has an initializer or static constructor, so all three are null.
 */
namespace DRDModeler
{
    internal sealed class OutlineContextActionDesigner
    {
        protected internal static readonly OutlineContextActionDesigner lastNode;
    }

    internal sealed class OutlineContextContextStack
    {
        protected internal static readonly OutlineContextContextStack lastNode;
    }

    internal sealed class OutlineContextStack
    {
        protected internal static readonly OutlineContextStack lastNode;
    }
}

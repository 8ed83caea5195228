/*
 * Two sealed classes with internal static readonly lastNode fields that stay at their null
 * default.
 */
namespace DRDModeler
{
    internal sealed class OutlineAttributeActionDesigner
    {
        internal static readonly OutlineAttributeActionDesigner lastNode;
    }

    internal sealed class OutlineAttributeContextStack
    {
        internal static readonly OutlineAttributeContextStack lastNode;
    }
}

/*
 * Both sealed classes hold one static readonly field of their own type; neither field is ever set.
 */
namespace DRDModeler
{
    internal sealed class NetworkTableActionDesigner
    {
        protected internal static readonly NetworkTableActionDesigner lastNode;
    }

    internal sealed class NetworkTableContextStack
    {
        protected internal static readonly NetworkTableContextStack lastNode;
    }
}

/*
 * Two sealed classes whose internal static readonly lastNode fields both keep the value null.
 */
namespace DRDModeler
{
    internal sealed class NodeOptionsActionDesigner
    {
        internal static readonly NodeOptionsActionDesigner lastNode;
    }

    internal sealed class NodeOptionsContextStack
    {
        internal static readonly NodeOptionsContextStack lastNode;
    }
}

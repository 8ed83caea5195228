/*
 * Both classes are sealed and carry only an internal static readonly field left at null.
 */
namespace DRDModeler
{
    internal sealed class NetworkListActionDesigner
    {
        internal static readonly NetworkListActionDesigner lastNode;
    }

    internal sealed class NetworkListContextStack
    {
        internal static readonly NetworkListContextStack lastNode;
    }
}

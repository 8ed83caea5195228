/*
 * Two sealed classes, each with one internal static readonly self-typed field that stays null.
 */
namespace DRDModeler
{
    internal sealed class NetworkLayoutActionDesigner
    {
        internal static readonly NetworkLayoutActionDesigner lastNode;
    }

    internal sealed class NetworkLayoutContextStack
    {
        internal static readonly NetworkLayoutContextStack lastNode;
    }
}

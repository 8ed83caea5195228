/*
 * Two sealed classes, each exposing a single static readonly lastNode field that stays null.
 */
namespace DRDModeler
{
    internal sealed class NodeEventArgsActionDesigner
    {
        protected internal static readonly NodeEventArgsActionDesigner lastNode;
    }

    internal sealed class NodeEventArgsContextStack
    {
        protected internal static readonly NodeEventArgsContextStack lastNode;
    }
}

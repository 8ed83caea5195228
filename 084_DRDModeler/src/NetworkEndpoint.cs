/*
 * Four sealed classes, each with only a static readonly field typed as itself; with no initializer
 * or static constructor, every such field remains null.
 */
namespace DRDModeler
{
    internal sealed class NetworkEditorActionDesigner
    {
        protected internal static readonly NetworkEditorActionDesigner lastNode;
    }

    internal sealed class NetworkEditorContextStack
    {
        internal static readonly NetworkEditorContextStack lastNode;
    }

    internal sealed class NetworkEventArgsActionDesigner
    {
        protected internal static readonly NetworkEventArgsActionDesigner lastNode;
    }

    internal sealed class NetworkEventArgsContextStack
    {
        protected internal static readonly NetworkEventArgsContextStack lastNode;
    }
}

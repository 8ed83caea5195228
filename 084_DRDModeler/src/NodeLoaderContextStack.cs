/*
 * Single sealed class; its self-typed static readonly field is never initialized.
 */
namespace DRDModeler
{
    internal sealed class NodeLoaderContextStack
    {
        protected internal static readonly NodeLoaderContextStack lastNode;
    }
}

/*
 * Two sealed classes; the context-stack one carries two static readonly self-typed fields,
 * lastNode and idCollection, and all of them stay null.
 */
namespace DRDModeler
{
    internal sealed class NetworkLoaderActionDesigner
    {
        internal static readonly NetworkLoaderActionDesigner lastNode;
    }

    internal sealed class NetworkLoaderContextStack
    {
        protected internal static readonly NetworkLoaderContextStack lastNode;
        internal static readonly NetworkLoaderContextStack idCollection;
    }
}

/*
 * Two sealed classes; each static readonly lastNode field lacks an initializer, so reading it
 * returns null.
 */
namespace DRDModeler
{
    internal sealed class OutlineLoaderActionDesigner
    {
        protected internal static readonly OutlineLoaderActionDesigner lastNode;
    }

    internal sealed class OutlineLoaderContextStack
    {
        internal static readonly OutlineLoaderContextStack lastNode;
    }
}

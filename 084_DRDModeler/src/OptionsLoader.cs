/*
 * Two sealed classes, each exposing a static readonly field that nothing in them assigns.
 */
namespace DRDModeler
{
    internal sealed class OptionsLoaderActionDesigner
    {
        protected internal static readonly OptionsLoaderActionDesigner lastNode;
    }

    internal sealed class OptionsLoaderContextStack
    {
        internal static readonly OptionsLoaderContextStack lastNode;
    }
}

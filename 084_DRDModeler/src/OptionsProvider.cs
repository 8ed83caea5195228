/*
 * Two sealed classes, each declaring just a static readonly lastNode field that nothing
 * initializes, so it is null.
 */
namespace DRDModeler
{
    internal sealed class OptionsProviderActionDesigner
    {
        protected internal static readonly OptionsProviderActionDesigner lastNode;
    }

    internal sealed class OptionsProviderContextStack
    {
        protected internal static readonly OptionsProviderContextStack lastNode;
    }
}

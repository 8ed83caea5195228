/*
 * Two sealed classes with internal static readonly lastNode fields that nothing ever sets, so they
 * are null.
 */
namespace DRDModeler
{
    internal sealed class OptionsFactoryActionDesigner
    {
        internal static readonly OptionsFactoryActionDesigner lastNode;
    }

    internal sealed class OptionsFactoryContextStack
    {
        internal static readonly OptionsFactoryContextStack lastNode;
    }
}

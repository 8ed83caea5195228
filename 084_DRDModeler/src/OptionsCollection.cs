/*
 * Two sealed classes, each carrying a single static readonly self-typed field with no initializer,
 * so it is null.
 */
namespace DRDModeler
{
    internal sealed class OptionsCollectionActionDesigner
    {
        protected internal static readonly OptionsCollectionActionDesigner lastNode;
    }

    internal sealed class OptionsCollectionContextStack
    {
        internal static readonly OptionsCollectionContextStack lastNode;
    }
}

/*
 * Two sealed classes carrying only one static readonly field each, left at null.
 */
namespace DRDModeler
{
    internal sealed class OptionsTableActionDesigner
    {
        protected internal static readonly OptionsTableActionDesigner lastNode;
    }

    internal sealed class OptionsTableContextStack
    {
        protected internal static readonly OptionsTableContextStack lastNode;
    }
}

/*
 * Two sealed classes, each with a static readonly field of its own type that holds null.
 */
namespace DRDModeler
{
    internal sealed class OptionsTypeActionDesigner
    {
        protected internal static readonly OptionsTypeActionDesigner lastNode;
    }

    internal sealed class OptionsTypeContextStack
    {
        internal static readonly OptionsTypeContextStack lastNode;
    }
}

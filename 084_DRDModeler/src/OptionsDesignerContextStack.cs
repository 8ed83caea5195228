/*
 * Declares one sealed class; its internal static readonly field stays null.
 */
namespace DRDModeler
{
    internal sealed class OptionsDesignerContextStack
    {
        internal static readonly OptionsDesignerContextStack lastNode;
    }
}

/*
 * Two sealed classes whose internal static readonly lastNode fields are never set.
 */
namespace DRDModeler
{
    internal sealed class OptionsSiteActionDesigner
    {
        internal static readonly OptionsSiteActionDesigner lastNode;
    }

    internal sealed class OptionsSiteContextStack
    {
        internal static readonly OptionsSiteContextStack lastNode;
    }
}

/*
 * Declares a sealed class holding only a static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class OptionsScopeContextStack
    {
        protected internal static readonly OptionsScopeContextStack lastNode;
    }
}

/*
 * Sealed class with an internal static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class OptionsServiceContextStack
    {
        internal static readonly OptionsServiceContextStack lastNode;
    }
}

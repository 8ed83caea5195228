/*
 * Sealed class holding a single static readonly field that is always null.
 */
namespace DRDModeler
{
    internal sealed class OptionsSettingsContextStack
    {
        protected internal static readonly OptionsSettingsContextStack lastNode;
    }
}

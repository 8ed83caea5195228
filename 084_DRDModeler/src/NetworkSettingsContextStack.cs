/*
 * Sealed class with only a self-typed static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class NetworkSettingsContextStack
    {
        protected internal static readonly NetworkSettingsContextStack lastNode;
    }
}

/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionSettingsResourceContext
    {
        internal static readonly ActionSettingsResourceContext lineSet;
    }
}

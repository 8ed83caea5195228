/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionSettings
    {
        protected internal static readonly ActionSettings lineSet;
    }
}

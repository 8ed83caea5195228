/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionLoader
    {
        protected internal static readonly ActionLoader lineSet;
    }
}

/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionConverterResourceContext

    {
        protected internal static readonly ActionConverterResourceContext lineSet;
    }
}

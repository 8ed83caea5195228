/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionSet
    {
        protected internal static readonly ActionSet lineSet;
    }
}

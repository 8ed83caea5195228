/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionResolver
    {
        protected internal static readonly ActionResolver lineSet;
    }
}

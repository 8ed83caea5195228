/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionTable
    {
        protected internal static readonly ActionTable lineSet;
    }
}

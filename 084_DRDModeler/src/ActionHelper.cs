/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionHelper
    {
        protected internal static readonly ActionHelper lineSet;
    }
}

/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionDesigner
    {
        protected internal static readonly ActionDesigner lineSet;
    }
}

/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionEditorResourceContext
    {
        internal static readonly ActionEditorResourceContext lineSet;
    }
}

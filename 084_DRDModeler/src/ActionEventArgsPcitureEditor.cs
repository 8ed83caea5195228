/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionEventArgsPcitureEditor
    {
        internal static readonly ActionEventArgsPcitureEditor lineSet;
    }
}

/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionStreamPcitureEditor
    {
        protected internal static readonly ActionStreamPcitureEditor lineSet;
    }
}

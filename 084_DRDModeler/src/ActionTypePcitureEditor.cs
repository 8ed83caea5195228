/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
namespace DRDModeler
{
    internal sealed class ActionTypePcitureEditor
    {
        protected internal static readonly ActionTypePcitureEditor lineSet;
    }
}

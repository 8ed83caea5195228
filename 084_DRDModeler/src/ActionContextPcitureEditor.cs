/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;

namespace DRDModeler
{
    internal sealed class ActionContextPcitureEditor
    {
        protected internal static readonly ActionContextPcitureEditor lineSet;
    }
}

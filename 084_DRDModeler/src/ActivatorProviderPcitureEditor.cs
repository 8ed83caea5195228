/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.Runtime;

namespace DRDModeler
{
    internal sealed class ActivatorProviderPcitureEditor
    {
        protected internal static readonly ActivatorProviderPcitureEditor lineSet;
    }
}

/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;

namespace DRDModeler
{
    internal sealed class ActivatorProviderResourceContext
    {
        protected internal static readonly ActivatorProviderResourceContext lineSet;
    }
}

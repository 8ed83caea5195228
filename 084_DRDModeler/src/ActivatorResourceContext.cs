/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;

namespace DRDModeler
{
    internal sealed class ActivatorResourceContext
    {
        protected internal static readonly ActivatorResourceContext lineSet;
    }
}

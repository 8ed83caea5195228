/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.Runtime;

namespace DRDModeler

{
    internal sealed class ActivatorFactory
    {
        internal static readonly ActivatorFactory lineSet;
    }
}

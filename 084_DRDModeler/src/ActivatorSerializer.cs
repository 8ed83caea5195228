/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;

namespace DRDModeler
{
    internal sealed class ActivatorSerializer
    {
        internal static readonly ActivatorSerializer lineSet;
    }
}

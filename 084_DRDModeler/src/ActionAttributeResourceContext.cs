/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.Windows;

namespace DRDModeler
{
    internal sealed class ActionAttributeResourceContext
    {
        internal static readonly ActionAttributeResourceContext lineSet;
    }
}

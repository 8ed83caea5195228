/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.Windows;

namespace DRDModeler
{
    internal sealed class ActionCollectionResourceContext
    {
        internal static readonly ActionCollectionResourceContext lineSet;
    }
}

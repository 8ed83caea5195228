/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;
using System.Windows;

namespace DRDModeler

{
    internal sealed class ActionFactoryResourceContext
    {
        protected internal static readonly ActionFactoryResourceContext lineSet;
    }
}

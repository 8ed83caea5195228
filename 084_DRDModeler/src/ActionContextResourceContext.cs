/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.Windows;
using System.CodeDom;

namespace DRDModeler

{
    internal sealed class ActionContextResourceContext
    {
        protected internal static readonly ActionContextResourceContext lineSet;
    }
}

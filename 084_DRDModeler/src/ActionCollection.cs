/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;

namespace DRDModeler
{
    internal sealed class ActionCollection
    {
        protected internal static readonly ActionCollection lineSet;
    }
}

/*
 * Sealed class; both of its static readonly self-typed fields stay null.
 */
using System.CodeDom;
using System.Runtime;

namespace DRDModeler
{
    internal sealed class ActionService
    {
        protected internal static readonly ActionService lineSet;
        internal static readonly ActionService containerEnabled;
    }
}

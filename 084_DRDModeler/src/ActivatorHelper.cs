/*
 * Sealed class; its lone static readonly self-typed field stays null.
 */
using System.CodeDom;
using System.Xml.Serialization;

namespace DRDModeler
{
    internal sealed class ActivatorHelper
    {
        internal static readonly ActivatorHelper lineSet;
    }
}

using System.CodeDom;
using System.Windows;

namespace DRDModeler

{
    internal sealed class ActivatorCollection
    {
        internal static readonly ActivatorCollection lineSet;
    }
}

using System.CodeDom;
using System.Windows;

namespace DRDModeler

{
    internal sealed class ActivatorCollection
    {
        internal static readonly ActivatorCollection lineSet;

        // What this holder stands for is in no file: it takes nothing, so it gives its type's default.
        internal static object QuotePlugin()
        {
            return null;
        }
    }
}

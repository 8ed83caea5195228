using SyneLin.Common.PlugIn;

namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler's navigator: gives its extra button a second value.</summary>
    internal static class StreamSettings
    {
        // What this holder stands for is in no file: which of the button's members it sets can't be told.
        internal static void QuotePlugin(NavigatorButton button, object value)
        {
        }
    }
}

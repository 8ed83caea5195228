using SyneLin.Common.PlugIn;

namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler's navigator: gives its extra button a text.</summary>
    internal static class StreamEventArgs
    {
        // What this holder stands for is in no file: whether the text is the button's content or its tip can't be told.
        internal static void QuotePlugin(NavigatorButton button, string text)
        {
        }
    }
}

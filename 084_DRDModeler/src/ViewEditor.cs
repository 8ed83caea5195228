namespace DRDModeler
{
    /// <summary>
    /// A holder of the DRD editor: the window's area without the ribbon and the status bar, which
    /// the ribbon's backstage is clipped to (as the section modeler's ribbon bar reads it).
    /// </summary>
    internal static class ViewEditor
    {
        internal static System.Windows.FrameworkElement QuotePlugin(SyneLin.PlugIn.Framework.IFrameworkLayout layout)
        {
            return layout.AreaWithoutRibbbonAndStatus;
        }
    }
}

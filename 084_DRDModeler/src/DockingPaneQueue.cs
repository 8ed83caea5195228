namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: the part of a template, by name, in the control it is applied to.</summary>
    internal static class DockingPaneQueue
    {
        internal static object QuotePlugin(System.Windows.FrameworkTemplate template, string name, System.Windows.FrameworkElement templatedParent)
        {
            return template.FindName(name, templatedParent);
        }
    }
}

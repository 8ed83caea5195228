namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler's navigator: loads the navigator's XAML.</summary>
    internal static class WindowLayout
    {
        internal static void QuotePlugin(Main.Framework.Navigator navigator)
        {
            navigator.InitializeComponent();
        }
    }
}

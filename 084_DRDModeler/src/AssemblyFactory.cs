namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: sets the element that the ribbon's backstage is clipped to.</summary>
    internal static class AssemblyFactory
    {
        internal static void QuotePlugin(Telerik.Windows.Controls.RadRibbonView ribbon, System.Windows.UIElement clippingElement)
        {
            ribbon.BackstageClippingElement = clippingElement;
        }
    }
}

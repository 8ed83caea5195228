namespace DRDModeler
{
    /// <summary>A holder of the DRD editor: the control's template.</summary>
    internal static class BitmapCollection
    {
        internal static System.Windows.Controls.ControlTemplate QuotePlugin(System.Windows.Controls.Control control)
        {
            return control.Template;
        }
    }
}

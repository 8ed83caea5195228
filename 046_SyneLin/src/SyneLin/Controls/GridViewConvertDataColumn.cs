namespace SyneLin.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Data column whose cells show the bound value and take their text colour from a second binding.
    /// </summary>
    public class GridViewConvertDataColumn : GridViewDataColumn
    {
        /// <summary>
        /// Colours each cell from the given binding: the cell shows the column's value in a text block
        /// whose Foreground is bound to it.
        /// </summary>
        public void SetForegroundBinding(Binding foregroundBinding)
        {
            var text = new FrameworkElementFactory(typeof(TextBlock));
            if (this.DataMemberBinding != null)
            {
                text.SetBinding(TextBlock.TextProperty, this.DataMemberBinding);
            }

            if (foregroundBinding != null)
            {
                text.SetBinding(TextBlock.ForegroundProperty, foregroundBinding);
            }

            this.CellTemplate = new DataTemplate { VisualTree = text };
        }
    }
}

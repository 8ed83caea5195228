namespace SyneLin.Controls
{
    /// <summary>
    /// Telerik grid data column of the suite; views show or hide it in one call.
    /// </summary>
    public class GridViewDataColumn : Telerik.Windows.Controls.GridViewDataColumn
    {
        /// <summary>
        /// Shows or hides the column.
        /// </summary>
        public void SetVisible(bool visible)
        {
            this.IsVisible = visible;
        }
    }
}

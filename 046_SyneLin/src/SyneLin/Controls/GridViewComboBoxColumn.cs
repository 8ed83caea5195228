namespace SyneLin.Controls
{
    /// <summary>
    /// Telerik grid column of the suite that picks each row's value from a list, under the name the
    /// suite's grid views give it in their markup.
    /// </summary>
    public class GridViewComboBoxColumn : Telerik.Windows.Controls.GridViewComboBoxColumn
    {
    }
}

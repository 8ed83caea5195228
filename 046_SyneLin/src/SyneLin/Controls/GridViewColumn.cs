namespace SyneLin.Controls
{
    /// <summary>
    /// Telerik grid column of the suite, under the name the suite's grid views give it in their markup.
    /// </summary>
    public class GridViewColumn : Telerik.Windows.Controls.GridViewColumn
    {
    }
}

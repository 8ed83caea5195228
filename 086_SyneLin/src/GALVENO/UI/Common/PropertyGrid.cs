namespace GALVENO.UI.Common
{
    /// <summary>
    /// The grid of named values of the setting views: the suite's <see cref="SyneLin.Controls.PropertyGrid.PropertyGrid"/>
    /// under the name their XAML gives it.
    /// </summary>
    public class PropertyGrid : SyneLin.Controls.PropertyGrid.PropertyGrid
    {
    }
}

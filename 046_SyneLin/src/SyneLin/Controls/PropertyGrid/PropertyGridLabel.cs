namespace SyneLin.Controls.PropertyGrid
{
    using System.Windows.Controls;

    /// <summary>
    /// Label of a property grid row.
    /// </summary>
    public class PropertyGridLabel : Label
    {
    }
}

namespace SyneLin.Controls
{
    /// <summary>
    /// The suite's dock panel, as its windows name it (controls:DockPanel): WPF's panel that docks
    /// its children to its sides.
    /// </summary>
    public class DockPanel : System.Windows.Controls.DockPanel
    {
    }
}

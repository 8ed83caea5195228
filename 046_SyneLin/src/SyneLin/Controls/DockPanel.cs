namespace SyneLin.Controls
{
    /// <summary>
    /// Dock panel of the suite, under the name the plug-ins' windows give it in their markup: it docks
    /// its children to its sides, as WPF's panel does.
    /// </summary>
    public class DockPanel : System.Windows.Controls.DockPanel
    {
    }
}

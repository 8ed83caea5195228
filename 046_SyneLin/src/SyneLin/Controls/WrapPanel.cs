namespace SyneLin.Controls
{
    /// <summary>
    /// Wrap panel of the suite, under the name the plug-ins' selection dialogs give it in their markup:
    /// it lays its children out in rows, as WPF's panel does.
    /// </summary>
    public class WrapPanel : System.Windows.Controls.WrapPanel
    {
    }
}

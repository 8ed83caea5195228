namespace SyneLin.Controls
{
    /// <summary>
    /// The suite's wrap panel, as its dialogs name it (ctrl:WrapPanel): WPF's panel that lines its
    /// children up and wraps them to the next line.
    /// </summary>
    public class WrapPanel : System.Windows.Controls.WrapPanel
    {
    }
}

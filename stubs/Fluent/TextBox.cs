// Stand-in for the Fluent ribbon library's TextBox: a WPF text box.
namespace Fluent
{
    public class TextBox : System.Windows.Controls.TextBox
    {
    }
}

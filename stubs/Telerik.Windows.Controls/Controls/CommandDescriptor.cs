// Stand-in for Telerik UI for WPF: a command of a PDF viewer, enabled or not.
namespace Telerik.Windows.Controls
{
    public class CommandDescriptor
    {
        public bool IsEnabled { get; set; } = true;
    }
}

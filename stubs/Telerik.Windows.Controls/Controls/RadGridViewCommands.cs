// Stand-in for Telerik UI for WPF: the commands a grid view runs for keys.
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public static class RadGridViewCommands
    {
        public static RoutedUICommand BeginEdit { get; } = new RoutedUICommand(nameof(BeginEdit), nameof(BeginEdit), typeof(RadGridViewCommands));

        public static RoutedUICommand CommitEdit { get; } = new RoutedUICommand(nameof(CommitEdit), nameof(CommitEdit), typeof(RadGridViewCommands));

        public static RoutedUICommand MoveNext { get; } = new RoutedUICommand(nameof(MoveNext), nameof(MoveNext), typeof(RadGridViewCommands));
    }
}

// Stand-in for Telerik UI for WPF: which grid view commands a key runs (Enter commits, F2 edits,
// Tab moves on).
using System.Collections.Generic;
using System.Windows.Input;

namespace Telerik.Windows.Controls.GridView
{
    public class DefaultKeyboardCommandProvider
    {
        public DefaultKeyboardCommandProvider(GridViewDataControl grid)
        {
            Grid = grid;
        }

        protected GridViewDataControl Grid { get; }

        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            switch (key)
            {
                case Key.Return:
                    return new List<ICommand> { RadGridViewCommands.CommitEdit };
                case Key.F2:
                    return new List<ICommand> { RadGridViewCommands.BeginEdit };
                case Key.Tab:
                    return new List<ICommand> { RadGridViewCommands.MoveNext };
                default:
                    return new List<ICommand>();
            }
        }
    }
}

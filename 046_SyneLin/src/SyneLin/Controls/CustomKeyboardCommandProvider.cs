/*
 * Changes the grid's keyboard handling for Return only: the default commands are dropped and
 * replaced, in order, by commit edit, move next and begin edit, so Enter saves the cell and starts
 * editing the next one. Every other key keeps the base commands unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SyneLin.Controls
{
  public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
  {
    private GridViewDataControl parentGrid; 

    public CustomKeyboardCommandProvider(GridViewDataControl grid)
      : base(grid)
    {
      this.parentGrid = grid;
    }        

    public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
    {
      List<ICommand> commands = base.ProvideCommandsForKey(key).ToList();
      if (key == Key.Return)
      {
        commands.Clear();
        commands.Add(RadGridViewCommands.CommitEdit);
        commands.Add(RadGridViewCommands.MoveNext);
         commands.Add(RadGridViewCommands.BeginEdit);
      }

      return commands;
    }
  }
}

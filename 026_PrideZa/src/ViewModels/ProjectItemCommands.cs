using Prism.Commands;
using System.Linq;

namespace PrideZa.ViewModels
{
  /// <summary>
  /// Container for CompositeCommands
  /// </summary>
  internal static class ProjectItemCommands
  {
    /// <summary>
    /// Open project command
    /// </summary>
    public static CompositeCommand OpenCommand = new CompositeCommand();

    /// <summary>
    /// Reset project command
    /// </summary>
    public static CompositeCommand ResetCommand = new CompositeCommand();

    /// <summary>
    /// Calculate project command
    /// </summary>
    public static CompositeCommand CalculateCommand = new CompositeCommand();

    /// <summary>
    /// Synchronize project command
    /// </summary>
    public static CompositeCommand SynchronizeCommand = new CompositeCommand();

    /// <summary>
    /// Delete project command
    /// </summary>
    public static CompositeCommand DeleteCommand = new CompositeCommand();

    /// <summary>
    /// Open settings dialog command
    /// </summary>
    public static CompositeCommand ProjectSettingsCommand = new CompositeCommand();

    /// <summary>
    /// Calculate project and synchonize command
    /// </summary>
    public static CompositeCommand FinishCommand = new CompositeCommand();

    /// <summary>
    /// Same pattern as the other composites: view models register their own delegate commands here
    /// and are refreshed by RaiseCanExecuteChanged below.
    /// </summary>
    public static CompositeCommand MergeMembersCommand = new CompositeCommand();

    public static CompositeCommand DisconnectMembersCommand = new CompositeCommand();

    /// <summary>
    /// Raises CanExecuteChanged of all delegate commands registered in the composite commands
    /// by calling Prism.Commands.DelegateCommandBase.RaiseCanExecuteChanged.
    /// </summary>
    public static void RaiseCanExecuteChanged()
    {
      // Each composite command is visited in turn, and a delegate command registered with several
      // of them raises CanExecuteChanged once per composite that holds it.
      RaiseCanExecuteChanged(ProjectItemCommands.OpenCommand.RegisteredCommands);
      RaiseCanExecuteChanged(ProjectItemCommands.ResetCommand.RegisteredCommands);
      RaiseCanExecuteChanged(ProjectItemCommands.CalculateCommand.RegisteredCommands);
      RaiseCanExecuteChanged(ProjectItemCommands.SynchronizeCommand.RegisteredCommands);
      RaiseCanExecuteChanged(ProjectItemCommands.DeleteCommand.RegisteredCommands);
      RaiseCanExecuteChanged(ProjectItemCommands.ProjectSettingsCommand.RegisteredCommands);
      RaiseCanExecuteChanged(ProjectItemCommands.FinishCommand.RegisteredCommands);
      // A composite added to this class stays out of the refresh until it is also listed in this
      // method.
      RaiseCanExecuteChanged(ProjectItemCommands.MergeMembersCommand.RegisteredCommands);
      RaiseCanExecuteChanged(ProjectItemCommands.DisconnectMembersCommand.RegisteredCommands);
    }

    /// <summary>
    /// The list is read while enumerating, so registering or unregistering commands from a
    /// CanExecuteChanged handler during this loop would change the collection being enumerated.
    /// </summary>
    private static void RaiseCanExecuteChanged(System.Collections.Generic.IList<System.Windows.Input.ICommand> commands)
    {
      // Only DelegateCommandBase children are refreshed; any other ICommand registered here is
      // skipped without error, so its availability is not re-evaluated by this call.
      var compositeCommands = commands.OfType<DelegateCommandBase>();
      foreach (DelegateCommandBase command in compositeCommands)
      {
        command.RaiseCanExecuteChanged();
      }
    }
  }
}

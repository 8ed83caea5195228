/*
 * A placeholder command: its task completes with a null result and its description is the empty
 * string.
 */
using CI.ProjectData;
using System.Windows;
using System.Windows.Forms;
using CI.ProjectData.PublicationLogger;
using System.Threading.Tasks;

namespace Singletons
{
    /// <summary>
    /// Just a dummy command that does nothing
    /// </summary>
    class NoOpCommand :
      CommandBase<CommandResult>
    {
        internal
        NoOpCommand(
          GALVENO.StartupApp.MainViewController controller
        ) : base(controller)
        { }

        # region Implementation of CommandBase
        /// <summary>
        /// Callers get null here, not a CommandResult, so they must check for null before reading a
        /// status.
        /// </summary>
        internal override Task<CommandResult> ExecuteAsync() =>
          InstanceHolder0132.Invoke().StartNew<CommandResult>(() =>
            null);

        public override string GetCmdDescription() =>
          string.Empty;
        # endregion Implementation of CommandBase
    }
}

using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Refreshes the open project's structural model; the project stays open with it.
    /// </summary>
    internal class RefreshItemsCommand : CommandBase<CommandResult>
    {

        internal RefreshItemsCommand(MainViewController controller) : base(controller)
        {
        }

        internal override Task<CommandResult> ExecuteAsync()
        {
            GALVENO.Services.Common.IServiceInputParam inputParam = Controller.CurrentServiceParam;
            return InstanceHolder0132.Invoke().StartNew<CommandResult>(() =>
            {
                if (inputParam == null || inputParam.StructuralModel == null)
                    return new CommandResult { OpenningResult = CommandResult.ResultStatus.NoResult };
                inputParam.StructuralModel.Refresh();
                return new CommandResult { ServiceInputParam = inputParam, OpenningResult = CommandResult.ResultStatus.Opened };
            });
        }

        /// <summary>What the command is called is in no file: its description is empty.</summary>
        public override string GetCmdDescription()
        {
            return string.Empty;
        }
    }
}

using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Runs the calculation of the open model.
    /// </summary>
    internal class CalculationCommand : CommandBase<CommandResult>
    {
        private readonly string filePath;

        internal CalculationCommand(MainViewController controller, string filePath) : base(controller)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// What the command does is in no file: it ends with no result.
        /// </summary>
        internal override Task<CommandResult> ExecuteAsync()
        {
            return InstanceHolder0132.Invoke().StartNew<CommandResult>(() => new CommandResult { OpenningResult = CommandResult.ResultStatus.NoResult });
        }

        /// <summary>What the command is called is in no file: its description is empty.</summary>
        public override string GetCmdDescription()
        {
            return string.Empty;
        }
    }
}

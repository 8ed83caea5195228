using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Validates the open model, or the model file (.ast) given.
    /// </summary>
    internal class ValidateModelCommand : CommandBase<CommandResult>
    {
        private readonly string filePath;

        internal ValidateModelCommand(MainViewController controller, string filePath) : base(controller)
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

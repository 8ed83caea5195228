using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Opens the module manager for the given parameter, or the model file (.s3d) given.
    /// </summary>
    internal class ModuleManagerCommand : CommandBase<CommandResult>
    {
        private readonly object parameter;
        private readonly string filePath;

        internal ModuleManagerCommand(MainViewController controller, object parameter, string filePath) : base(controller)
        {
            this.parameter = parameter;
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

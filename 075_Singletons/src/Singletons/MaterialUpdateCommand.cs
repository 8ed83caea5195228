using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Updates the open model's materials (First) or prices (Second).
    /// </summary>
    internal class MaterialUpdateCommand : CommandBase<CommandResult>
    {
        private readonly string filePath;
        private readonly Choice choice;

        internal MaterialUpdateCommand(MainViewController controller, string filePath, Choice choice) : base(controller)
        {
            this.filePath = filePath;
            this.choice = choice;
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

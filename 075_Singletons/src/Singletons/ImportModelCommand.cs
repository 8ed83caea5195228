using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Imports a model file that the user picks into a project (the base asks for it); the import itself is in no file, so a picked file ends as a cancelled one.
    /// </summary>
    internal class ImportModelCommand : CommandBase<CommandResult>
    {
        private readonly string sourceId;

        internal ImportModelCommand(MainViewController controller, string sourceId) : base(controller)
        {
            this.sourceId = sourceId;
        }

        /// <summary>What the command is called is in no file: its description is empty.</summary>
        public override string GetCmdDescription()
        {
            return string.Empty;
        }
    }
}

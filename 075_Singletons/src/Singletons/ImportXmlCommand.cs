using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Imports an XML file into the open model: its materials (First) or prices (Second). The import itself is in no file, so a picked file ends as a cancelled one.
    /// </summary>
    internal class ImportXmlCommand : CommandBase<CommandResult>
    {
        private readonly string filePath;
        private readonly Choice choice;

        internal ImportXmlCommand(MainViewController controller, string filePath, Choice choice) : base(controller)
        {
            this.filePath = filePath;
            this.choice = choice;
        }

        /// <summary>What the command is called is in no file: its description is empty.</summary>
        public override string GetCmdDescription()
        {
            return string.Empty;
        }
    }
}

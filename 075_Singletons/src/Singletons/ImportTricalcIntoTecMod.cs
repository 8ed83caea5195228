using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Imports a model file of another analysis program (.t3xml). The import itself is in no file, so a picked file ends as a cancelled one.
    /// </summary>
    internal class ImportTricalcIntoTecMod : CommandBase<CommandResult>
    {
        private readonly string filePath;

        internal ImportTricalcIntoTecMod(MainViewController controller, string filePath) : base(controller)
        {
            this.filePath = filePath;
        }

        /// <summary>What the command is called is in no file: its description is empty.</summary>
        public override string GetCmdDescription()
        {
            return string.Empty;
        }
    }
}

using System.Threading.Tasks;
using GALVENO.StartupApp;

namespace Singletons
{
    /// <summary>
    /// Imports a model file of another analysis program (.s3d), with the text that marks what imported it. The import itself is in no file, so a picked file ends as a cancelled one.
    /// </summary>
    internal class CSImporter : CommandBase<CommandResult>
    {
        private readonly object importParameter;
        private readonly string filePath;

        internal CSImporter(MainViewController controller, object importParameter, string filePath) : base(controller)
        {
            this.importParameter = importParameter;
            this.filePath = filePath;
        }

        /// <summary>What the command is called is in no file: its description is empty.</summary>
        public override string GetCmdDescription()
        {
            return string.Empty;
        }
    }
}

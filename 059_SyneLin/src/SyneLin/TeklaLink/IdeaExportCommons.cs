/*
 * Gives the folder name and selection-file extension used for exports, and returns the export
 * folder inside the current Tekla model's directory, creating it when absent.
 */
using System.IO;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
    public class IdeaExportCommons
    {
        public const string IdeaExportFolderName = "IdeaConnectionsExport";
        public const string SelectionFileExtension = ".selection";
        
        public static string GetIdeaConnProjectDir(Model model)
        {
            string teklaModelPath = model.GetInfo().ModelPath;
            string directory = Path.Combine(teklaModelPath, IdeaExportFolderName);
            // Creating on demand means callers get a folder that exists, whatever the model's
            // state.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            return directory;
        }
    }
}

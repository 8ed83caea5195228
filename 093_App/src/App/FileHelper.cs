using System.IO;

namespace App
{
    /// <summary>
    /// File steps of the BIM import.
    /// </summary>
    internal static class FileHelper
    {
        /// <summary>
        /// Moves the source file over the target (an existing target is replaced). Nothing is done
        /// when the source is missing or is the target itself.
        /// </summary>
        internal static void ReplaceFile(string target, string source)
        {
            if (!File.Exists(source) || string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), System.StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (File.Exists(target))
            {
                File.Delete(target);
            }
            File.Move(source, target);
        }
    }
}

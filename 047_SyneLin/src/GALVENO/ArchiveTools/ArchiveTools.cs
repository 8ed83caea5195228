/*
 * Packs a directory into a password-prefixed 7z archive through ProjectCompressor. It then copies
 * the resulting file into a caller-supplied memory stream and removes the temporary file, even
 * when compression throws.
 */
using System;
using System.IO;
using CI.Common.Tools;
using SyneLin.LTools;
using PrideZa;
using PrideZa.Common;

namespace GALVENO.ArchiveTools
{
    /// <summary>
    /// Archive tools
    /// </summary>
    public class ArchiveTools
    {
        /// <summary>
        /// Writes the archive bytes at ms's current position and leaves the position at the end of
        /// them; the caller owns ms and must rewind it before reading.
        /// </summary>
        public static void WriteDirToMemStream(string dirToCompress, MemoryStream ms, string tempDir = null)
        {
            string tempFileName = null;
            try
            {
                // With no tempDir, the temporary archive goes into the parent folder of the
                // directory being compressed.
                if (tempDir == null)
                    tempDir = Path.GetDirectoryName(dirToCompress);
                
                // A new GUID per call keeps concurrent calls from overwriting each other's
                // temporary archive.
                tempFileName = Path.Combine(tempDir, Guid.NewGuid().ToString() + ".idea");
                ProjectCompressor pc = new ProjectCompressor();
                // Password protection stays on, so the copied bytes are the encoded password
                // prefix followed by the archive.
                pc.Compress(dirToCompress, tempFileName, "-t7z", false);

                using (FileStream fs = new FileStream(tempFileName, FileMode.Open))
                {
                    fs.CopyTo(ms);
                    fs.Close();
                }
            }
            finally
            {
                // tempFileName is still null if a failure happens before it is built; File.Exists
                // returns false for null, so cleanup is then skipped.
                if (File.Exists(tempFileName))
                    File.Delete(tempFileName);
            }            
        }
    }
}

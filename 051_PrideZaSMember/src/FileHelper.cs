/*
 * Each instance is bound to one INI file path and reads or writes string values in it through the
 * Win32 profile-string functions. Static helpers delete a folder tree or copy one recursively.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace PrideZa.SMember
{
    internal class FileHelper
    {
        /// <summary>
        /// Win32 WritePrivateProfileString writes key=value under a section of the INI file at
        /// filePath and creates entries as needed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static extern long ExtractAssembly(string section, string key, string value, string filePath);
        /// <summary>
        /// Win32 GetPrivateProfileString copies the stored value, or defaultValue when the key is
        /// absent, into buffer, up to size characters.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static extern int ExtractAssembly(string section, string key, string defaultValue, System.Text.StringBuilder buffer, int size, string filePath);
        /// <summary>
        /// Deletes a folder with all it holds, and copies one into another, an existing file
        /// overwritten when asked (051's ProjectService, for the project's temp and results folders).
        /// </summary>
        internal static void DeleteDirectory(string path) => CI.Common.Tools.DiskOperations.DeleteDirectory(path);

        /// <summary>
        /// Rebuilds sourceDir's tree under destDir, copying files first and then each subfolder by
        /// recursion; with overwrite false, an existing destination file makes File.Copy throw.
        /// </summary>
        internal static void CopyDirectory(string sourceDir, string destDir, bool overwrite)
        {
            // Does nothing when destDir already exists, and guarantees the file copies below have
            // a target folder.
            System.IO.Directory.CreateDirectory(destDir);
            foreach (string file in System.IO.Directory.GetFiles(sourceDir))
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(destDir, System.IO.Path.GetFileName(file)), overwrite);
            }

            foreach (string dir in System.IO.Directory.GetDirectories(sourceDir))
            {
                CopyDirectory(dir, System.IO.Path.Combine(destDir, System.IO.Path.GetFileName(dir)), overwrite);
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal FileHelper(string filePath)
        {
            this.logLength = filePath;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        internal void ExtractAssembly(string section, string key, string value)
        {
            long result = FileHelper.ExtractAssembly(section, key, value, this.logLength);
        }

        internal string logLength;

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal string ExtractAssembly(string section, string key)
        {
            // With a 255-character buffer, longer values come back truncated, and a missing key
            // returns the empty default.
            StringBuilder stringBuilder = new StringBuilder(255);
            int privateProfileString = FileHelper.ExtractAssembly(section, key, "", stringBuilder, 255, this.logLength);
            return stringBuilder.ToString();
        }
    }
}

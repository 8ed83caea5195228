/*
 * Normalizes Windows paths and turns a path under a root into a dot-prefixed relative path.
 */
using System;
using System.IO;

namespace PrideZa.Structure.Util
{
    /// <summary>
    /// PathUtil.
    /// </summary>
    public class PathUtil
    {
        public static string NormalizeFilepath(string filepath)
        {
             return Path.GetFullPath(filepath).ToLowerInvariant().TrimEnd('\\');
        }

        public static string GetRelativePath(string rootPath, string fullPath)
        {
            rootPath = NormalizeFilepath(rootPath);
            fullPath = NormalizeFilepath(fullPath);
            // For example, "C:\Proj\" and "C:\Proj\Sub\a.txt" become "c:\proj" and
            // "c:\proj\sub\a.txt", giving ".\sub\a.txt". Equal paths give "." and the backslash
            // test stops "c:\projx" from matching.
            if (fullPath != rootPath && !fullPath.StartsWith(rootPath + "\\"))
            {
                throw new Exception("Could not find rootPath in fullPath when calculating relative path.");
            }

            return "." + fullPath.Substring(rootPath.Length);
        }
    }
}

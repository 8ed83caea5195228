/*
 * Wraps a folder path in a DirectoryInfo only after CheckFolder accepts it, so construction fails
 * with ArgumentException for a null, empty, whitespace or missing folder.
 */
using System;
using System.IO;

namespace DraneNia.ThirdParty.SDK.Models.Communication {
    internal sealed class FolderWatcherInfo {

        public FolderWatcherInfo(string folderFullPath) {
            DirectoryInfo = new DirectoryInfo(CheckFolder(folderFullPath));
        }

        public DirectoryInfo DirectoryInfo { get; }

        /// <summary>
        /// Public and static, so callers can validate a path without building the object; on
        /// success it returns the same string unchanged.
        /// </summary>
        public static string CheckFolder(string folderFullPath) {
            if (string.IsNullOrWhiteSpace(folderFullPath)) {
                throw new ArgumentException("Folder " + folderFullPath + " is invalid !");
            }

            if (!Directory.Exists(folderFullPath)) {
                throw new ArgumentException("Folder: " + folderFullPath + " does not exits !");
            }

            return folderFullPath;
        }
    }
}

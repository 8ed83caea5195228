/*
 * Pairs an ApiBase message with a FileInfo, both set once in the constructor and read-only
 * afterwards.
 */
using System.IO;
using DraneNia.ThirdParty.SDK.Models.Commands;

namespace DraneNia.ThirdParty.SDK.Models.Communication {
    internal sealed class FolderFileInfo<T> where T : ApiBase {
        public FolderFileInfo(T data, FileInfo fileInfo) {
            Data = data;
            FileInfo = fileInfo;
        }

        public T Data { get; }
        public FileInfo FileInfo { get; }
    }
}

/*
 * Reports raw file-creation events in a folder through a FileSystemEventArgs callback; the watcher
 * is disposable.
 */
using System;
using System.IO;

namespace DraneNia.ThirdParty.SDK.Services.Utils {
    internal interface IApiFolderWatcher: IDisposable {

        void WatchFileCreationInFolder(string directoryFullPath, Action<object, FileSystemEventArgs> userCallBack);
    }
}

/*
 * Starts watching a validated folder and reports T values through the given callback; the watcher
 * is disposable.
 */
using System;
using DraneNia.ThirdParty.SDK.Models.Communication;

namespace DraneNia.ThirdParty.SDK.Services.Utils {
    internal interface IApiCommandFolderWatcher<out T> : IDisposable where T : class {

        void WatchFolder(FolderWatcherInfo data, Action<T> userCallback);
    }
}

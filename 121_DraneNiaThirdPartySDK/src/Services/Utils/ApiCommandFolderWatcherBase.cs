/*
 * Turns file-creation events in one folder into typed callbacks. WatchFolder starts an
 * IApiFolderWatcher on the folder, and each created file passes through the subclass's GetFileInfo
 * filter. An accepted file is read as JSON of type T once it can be opened exclusively, handed to
 * the user callback and then deleted. WatchFolder may be called only once per instance. Reading
 * and deleting go through the IUntilConditionWorker, so failing IO calls are retried.
 */
using System;
using System.IO;
using DraneNia.ThirdParty.SDK.Models.Communication;
using DraneNia.ThirdParty.SDK.Models.Utils;
using DraneNia.ThirdParty.SDK.Services.Infrastructure;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal abstract class ApiCommandFolderWatcherBase<T> : IApiCommandFolderWatcher<T> where T : class
    {
        /// <summary>
        /// Makes Dispose release the folder watcher at most once.
        /// </summary>
        private bool disposed;
        protected readonly IApiFolderWatcher apiFolderWatcher;
        protected readonly IUntilConditionWorker conditionWorker;
        /// <summary>
        /// Each watcher owns its own JSON maker for T instead of getting one from the factory.
        /// </summary>
        protected readonly IEasyJsonMaker<T> jsonMaker = new EasyJsonMaker<T>();
        protected FolderWatcherInfo watchInfo;
        protected Action<T> callBack;
        private readonly IApiLogger apiLogger;

        protected ApiCommandFolderWatcherBase(IApiFolderWatcher apiFolderWatcher , IUntilConditionWorker conditionWorker, IApiLogger apiLogger)
        {
            this.apiFolderWatcher = apiFolderWatcher;
            this.conditionWorker = conditionWorker;
            this.apiLogger = apiLogger;
        }

        /// <summary>
        /// Returns null for files this watcher should ignore, and HandleFileCreation then does
        /// nothing.
        /// </summary>
        public abstract FileInfo GetFileInfo(FileSystemEventArgs args);

        public FileInfo CheckFileInfoStartsWith(FileSystemEventArgs args, string fileStart)
        {
            var fileInfo = new FileInfo(args.FullPath);
            // The prefix is tested against the file name only, not the folder path, and the test
            // is case-sensitive.
            if (!fileInfo.Name.StartsWith(fileStart))
            {
                return null;
            }

            return fileInfo;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (disposed)
            {
                return;
            }

            if (isDisposing)
            {
                apiFolderWatcher.Dispose();
            }

            disposed = true;
        }

        public void WatchFolder(FolderWatcherInfo data, Action<T> userCallback)
        {
            // watchInfo is set only here, so a second call is refused even after Dispose.
            if (watchInfo != null)
            {
                throw new InvalidOperationException("WatchFolder already called !");
            }

            watchInfo = data;
            callBack = userCallback;
            // The sender from the folder watcher is dropped; only the event args are used.
            apiFolderWatcher.WatchFileCreationInFolder(watchInfo.DirectoryInfo.FullName , (_,args) => HandleFileCreation(args));
        }

        public void HandleFileCreation(FileSystemEventArgs args)
        {
            if (callBack == null)
            {
                throw new InvalidOperationException("WatchFolder not called !");
            }

            var fileInfo = GetFileInfo(args);
            if (fileInfo == null)
            {
                return;
            }
            HandleUserCallBack(fileInfo);
        }

        private void HandleUserCallBack(FileInfo fileInfo)
        {
            if (callBack == null)
            {
                throw new InvalidOperationException("WatchFolder not called !");
            }

            // Read blocks until the file opens exclusively and has content. A null model skips
            // both the callback and the delete, which leaves the file in place.
            var model = Read(fileInfo);
            if (model == null)
            {
                return;
            }

            // A callback exception is logged and rethrown, so the file is not deleted.
            // ApiFolderWatcher.OnChanged then logs it again and stops it there.
            try
            {
                callBack(model);
            }
            catch (Exception e)
            {
                apiLogger.Error(e.Message);
                throw;
            }

            if (fileInfo.Exists)
            {
                // Deletion is retried with the WriteData() settings, and the last try's exception
                // reaches the caller.
                conditionWorker.DoUntilNoException<Exception>(fileInfo.Delete,UntilConditionWorkerData.WriteData());
            }
        }

        public T Read(FileInfo file)
        {
            WaitForFile(file.FullName);

            // Retries while the read throws or yields null, using the ReadData() settings. The
            // result is null if the last try yields null; if the last try throws, its exception
            // reaches the caller.
            var result = conditionWorker.DoUntil<T, Exception>(() => jsonMaker.ReadJson(file.FullName), data => data != null ,UntilConditionWorkerData.ReadData());
            return result;
        }

        public static void WaitForFile(string filename)
        {
            // Polls every 20 ms until IsFileReady is true; there is no timeout.
            while (!IsFileReady(filename)) { System.Threading.Thread.Sleep(20); }
        }

        public static bool IsFileReady(string filename)
        {
            try
            {
                // FileShare.None fails while another handle is still open on the file, which makes
                // this a readiness test. A zero-length file also counts as not ready, as does a
                // file that no longer exists.
                using (var inputStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                    return inputStream.Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

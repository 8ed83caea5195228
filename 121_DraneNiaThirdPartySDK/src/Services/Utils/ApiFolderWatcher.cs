/*
 * Wraps a FileSystemWatcher that reports only file-creation events in one existing folder to a
 * single callback. WatchFileCreationInFolder checks the folder, stores the callback, creates the
 * watcher and subscribes OnChanged. OnChanged logs each event and runs the callback, logging any
 * exception the callback throws instead of letting it escape the event handler. Dispose
 * unsubscribes the handler and releases the watcher, after which a new watch may be started.
 */
using System;
using System.IO;
using DraneNia.ThirdParty.SDK.Services.Infrastructure;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal sealed class ApiFolderWatcher : IApiFolderWatcher
    {
        private FileSystemWatcher watcher;
        private DirectoryInfo directory;
        private Action<object, FileSystemEventArgs> folderChangeCallBack;
        /// <summary>
        /// Kept so that Dispose can unsubscribe the same delegate instance that was added.
        /// </summary>
        private FileSystemEventHandler handler;
        private readonly IApiLogger apiLogger;

        public ApiFolderWatcher(IApiLogger apiLogger)
        {
            this.apiLogger = apiLogger;
        }

        public void WatchFileCreationInFolder(string directoryFullPath , Action<object,FileSystemEventArgs> userCallBack)
        {
            // A second call is refused while a watcher exists; once Dispose clears the watcher, a
            // new call is allowed.
            if (watcher != null)
            {
                throw new InvalidOperationException("WatchFileCreationInFolder already called !");
            }

            directory = new DirectoryInfo(directoryFullPath);
            if (!directory.Exists)
            {
                throw new ArgumentException($"Directory: {directoryFullPath} does not exits !");
            }
            folderChangeCallBack = userCallBack;
            watcher = CreateWatcher(directory.FullName);
            HandleWatch();
        }

        private static FileSystemWatcher CreateWatcher(string directoryFullPath)
        {
            // IncludeSubdirectories stays false, so only entries directly in this folder are
            // reported. No Filter is set, so name filtering is left to the callback.
            return new FileSystemWatcher
            {
                Path = directoryFullPath,
                NotifyFilter = NotifyFilters.Attributes
                                      | NotifyFilters.CreationTime
                                      | NotifyFilters.DirectoryName
                                      | NotifyFilters.FileName
                                      | NotifyFilters.LastAccess
                                      | NotifyFilters.LastWrite
                                      | NotifyFilters.Security
                                      | NotifyFilters.Size
            };
        }

        private void HandleWatch()
        {
            if (watcher == null)
            {
                return;
            }
            handler = OnChanged;
            watcher.Created += handler;
            // Events are enabled only after the handler is attached.
            watcher.EnableRaisingEvents = true;
        }

        public void Dispose()
        {
            if (watcher != null)
            {
                watcher.Created -= handler;
                handler = null;
                watcher.EnableRaisingEvents = false;
                watcher?.Dispose();
                watcher = null;
            }
        }

        private void OnChanged(object source, FileSystemEventArgs args)
        {
            if (folderChangeCallBack == null)
            {
                throw new InvalidOperationException("Invalid operation !");
            }
            apiLogger.Info($@"{args.Name}, with path {args.FullPath} has been {args.ChangeType}");

            // Callback exceptions are logged here and do not escape the event handler.
            try
            {
                folderChangeCallBack(source , args);
            }
            catch (Exception e)
            {
                apiLogger.Error(e.Message);
            }
        }
    }
}

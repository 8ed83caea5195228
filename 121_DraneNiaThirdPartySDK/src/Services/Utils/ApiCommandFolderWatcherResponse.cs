/*
 * Watcher for incoming response files: only files whose name starts with "api_response_", the
 * prefix ApiFileWriterResponse gives its files, are read as ApiResponse and passed on, and other
 * created files are ignored.
 */
using System.IO;
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Services.Infrastructure;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal sealed class ApiCommandFolderWatcherResponse : ApiCommandFolderWatcherBase<ApiResponse>
    {
        public ApiCommandFolderWatcherResponse(IApiFolderWatcher apiFolderWatcher, IUntilConditionWorker untilConditionWorker, IApiLogger apiLogger) : base(apiFolderWatcher, untilConditionWorker, apiLogger)
        {
        }

        public override FileInfo GetFileInfo(FileSystemEventArgs args)
        {
            return CheckFileInfoStartsWith(args, "api_response_");
        }
    }
}

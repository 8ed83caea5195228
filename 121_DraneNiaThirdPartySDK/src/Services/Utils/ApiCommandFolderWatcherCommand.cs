/*
 * Watcher for incoming command files: only files whose name starts with "api_command_", the prefix
 * ApiFileWriterCommand gives its files, are read as ApiCommand and passed on, and other created
 * files are ignored.
 */
using System.IO;
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Services.Infrastructure;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal sealed class ApiCommandFolderWatcherCommand : ApiCommandFolderWatcherBase<ApiCommand>
    {
        public ApiCommandFolderWatcherCommand(IApiFolderWatcher apiFolderWatcher, IUntilConditionWorker untilConditionWorker, IApiLogger apiLogger) : base(apiFolderWatcher, untilConditionWorker, apiLogger)
        {
        }

        public override FileInfo GetFileInfo(FileSystemEventArgs args)
        {
            return CheckFileInfoStartsWith(args, "api_command_");
        }
    }
}

/*
 * Command writer: its file names are "api_command_" plus the base numbered name, which is the
 * prefix the command folder watcher accepts.
 */
using DraneNia.ThirdParty.SDK.Models.Commands;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal sealed class ApiFileWriterCommand : ApiFileWriterBase<ApiCommand>
    {
        public ApiFileWriterCommand(IUntilConditionWorker conditionWorker) : base(conditionWorker) { }
        public override string CreateFileName()
        {
            return "api_command_" + base.CreateFileName();
        }

    }
}

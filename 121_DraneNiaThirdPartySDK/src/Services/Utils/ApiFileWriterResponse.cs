/*
 * Response writer: its file names are "api_response_" plus the base numbered name, which is the
 * prefix the response folder watcher accepts.
 */
using DraneNia.ThirdParty.SDK.Models.Commands;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal sealed class ApiFileWriterResponse : ApiFileWriterBase<ApiResponse>
    {
        public ApiFileWriterResponse(IUntilConditionWorker conditionWorker) : base(conditionWorker) { }

        public override string CreateFileName()
        {
            return "api_response_" + base.CreateFileName();
        }
    }
}

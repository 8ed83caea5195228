/*
 * Mirrors ApiCommunicator3RdParty as the endpoint side: it watches the configuration's WriteFolder
 * for ApiCommand files and writes ApiResponse files to its ReadFolder, so both sides share one
 * ApiConfiguration.
 */
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Services.Utils;

namespace DraneNia.ThirdParty.SDK.Services.Communication {
    internal sealed class ApiCommunicatorEndPoint : ApiCommunicatorBase<ApiCommand, ApiResponse>, IApiCommunicatorEndPoint {
        public override string ReadFolder => configuration?.WriteFolder ?? string.Empty;
        public override string WriteFolder => configuration?.ReadFolder ?? string.Empty;

        public ApiCommunicatorEndPoint(IApiCommandFolderWatcher<ApiCommand> readFolderWatcher, IApiFileWriter<ApiResponse> writer) : base(readFolderWatcher, writer) { }
    }
}

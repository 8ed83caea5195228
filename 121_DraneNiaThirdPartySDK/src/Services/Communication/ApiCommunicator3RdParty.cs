/*
 * Serves as the third-party side of the folder exchange: it watches the configured ReadFolder
 * through an ApiResponse watcher and writes ApiCommand files to WriteFolder, and both paths are
 * empty strings before Init. Init must run base.Init first, because Execute throws until the
 * configuration is set, and then it sends the command built by
 * ApiCommandFactory.CreateThirdPartyReadyApiCommand.
 */
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Services.Factory;
using DraneNia.ThirdParty.SDK.Services.Utils;

namespace DraneNia.ThirdParty.SDK.Services.Communication {
    internal sealed class ApiCommunicator3RdParty : ApiCommunicatorBase<ApiResponse, ApiCommand>, IApiCommunicator3RdParty {
        public override string ReadFolder => configuration?.ReadFolder ?? string.Empty;
        public override string WriteFolder => configuration?.WriteFolder ?? string.Empty;

        public ApiCommunicator3RdParty(IApiCommandFolderWatcher<ApiResponse> readFolderWatcher, IApiFileWriter<ApiCommand> writer) : base(readFolderWatcher, writer) {
        }

        public override void Init(Models.Configuration.ApiConfiguration configurationInput, System.Action<ApiResponse> userCallback) {

            base.Init(configurationInput, userCallback);
            this.Execute(ApiCommandFactory.CreateThirdPartyReadyApiCommand());
        }
    }
}

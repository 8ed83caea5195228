using DraneNia.ThirdParty.SDK.Models.Commands;

namespace DraneNia.ThirdParty.SDK.Services.Communication {
    /// <summary>
    /// The third party's side of the folder exchange: it reads responses and writes commands.
    /// </summary>
    public interface IApiCommunicator3RdParty : IApiCommunicator<ApiResponse, ApiCommand> {
    }
}

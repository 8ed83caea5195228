using DraneNia.ThirdParty.SDK.Models.Commands;

namespace DraneNia.ThirdParty.SDK.Services.Communication {
    /// <summary>
    /// The program's side of the folder exchange: it reads commands and writes responses.
    /// </summary>
    public interface IApiCommunicatorEndPoint : IApiCommunicator<ApiCommand, ApiResponse> {
    }
}

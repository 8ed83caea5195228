using System.ServiceModel;

namespace SyneLin.Common
{
    /// <summary>
    /// A Ws service whose modules the client names when it opens it (WsServiceConfigurable).
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IWsServiceCallback))]
    public interface IWsServiceConfigurable : IWsService
    {
    }
}

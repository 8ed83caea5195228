using System.ServiceModel;
using SyneLin.Common;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// The tendon designer's in-process Ws service (IPProvider), which hosts the tendon DXF
    /// selector; DalIPProvider is its client pipe.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IWsServiceCallback))]
    public interface IIPProvider : IWsService
    {
    }
}

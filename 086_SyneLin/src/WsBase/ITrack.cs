/*
 * Sends tracking events and application screen views; each call completes asynchronously with the
 * HTTP response.
 */
namespace SyneLin.WsBase
{
    using System.Net.Http;
    using System.Threading.Tasks;

    public interface ITrack
    {
        Task<HttpResponseMessage> TrackEvent(string category, string action, string label);

        Task<HttpResponseMessage> TrackApplication(string appName, string screenView, string appVer);
    }
}

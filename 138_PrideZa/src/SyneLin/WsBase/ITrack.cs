/*
 * Declares asynchronous calls that report a tracked event or application use, each returning the
 * HTTP response.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace SyneLin.WsBase
{
    public interface ITrack
    {
        Task<HttpResponseMessage> TrackEvent(string category, string action, string label);
        Task<HttpResponseMessage> TrackApplication(string appName, string screenView, string appVer);
    }
}

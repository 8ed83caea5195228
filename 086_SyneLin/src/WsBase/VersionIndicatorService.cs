/*
 * Asks a remote version service whether a newer build of the running application exists. The
 * caller supplies an HttpClient that already has its base address set. The check puts the assembly
 * version into the request path and throws on a non-success status. It then parses the JSON body
 * and reports true only for one status value.
 */
using CI.Common;
using PrideZa.Common.HttpCorrelationId;
using PrideZa.Diagnostics;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace SyneLin.WsBase
{   
    public class VersionIndicatorService
    {
        private readonly HttpClient versionServiceClient;
        private static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("common.wsbase.updatebutton");

        public VersionIndicatorService(HttpClient versionServiceClient)
        {
            this.versionServiceClient = versionServiceClient;
        }

        public async Task<bool> IsNewVersionAvailableAsync(CancellationToken cancellationToken = default)
        {
            ideaLogger.LogInformation("Check if new version of the application is available.");
            // The version comes from the assembly that contains this class, not necessarily the
            // process entry assembly.
            string version = TextTools.FormatData(Assembly.GetExecutingAssembly().GetName().Version);

            // The path starts with a slash, so it replaces any path part of the client's base
            // address rather than being appended to it.
            HttpResponseMessage response = await versionServiceClient.GetAsync($"/api/1.0/version/pridezaexe/{version}", cancellationToken);

            // A non-success status throws here instead of returning false, so callers must handle
            // the exception.
            await response.EnsureSuccessStatusCodeEnrichedWithCorrelationId();
            
            string body = await response.Content.ReadAsStringAsync();
            ideaLogger.LogDebug($"Response from server: {body}.");

            JObject result = JObject.Parse(body);
            string status = result["status"].Value<string>();
            // Any other status text, such as an up-to-date answer, gives false.
            bool whetherNewVersionIsAvailable = status == "updateAvailable";
            return whetherNewVersionIsAvailable;
        }
    }
}

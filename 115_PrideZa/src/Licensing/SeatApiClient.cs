/*
 * Sends seat-licensing requests to a server as JSON POSTs through an injected HttpClient, and
 * turns the replies into feature lists and seat tokens. Each public method builds a small JSON
 * body and hands it to PostJsonAsync, which runs the post and
 * HttpResponseChecks.EnsureSuccessAsync inside RequestRunner.RunWithRetryAsync. Methods that need
 * a reply then read the body text with ReadResponseAsync and deserialize it. Release and refresh
 * send the current token under the HttpPaths.ReservationHeader key, while reserve and refresh
 * parse a token from the reply's ReservationToken. Every public method times itself with a
 * stopwatch, logs on success and on failure, and rethrows each exception to its caller.
 */
namespace Licensing;

using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License;
using PrideZa.License.Seat;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Defines the <see cref="SeatApiClient" />.
/// </summary>
internal class SeatApiClient : IAccountApiWebServiceClient
{
    #region Fields

    /// <summary>
    /// Defines the _logger.
    /// </summary>
    private static readonly IIdeaLogger _logger = LoggerManager.GetLogger<SeatApiClient>(LoggerCreationOptions.ToFileTemp);

    /// <summary>
    /// Defines the _httpClient.
    /// </summary>
    private readonly HttpClient _httpClient;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SeatApiClient"/> class.
    /// </summary>
    /// <param name="httpClient">The httpClient<see cref="HttpClient"/>.</param>
    public SeatApiClient(HttpClient httpClient) => _httpClient = httpClient;

    #endregion

    #region Methods

    /// <summary>
    /// The GetAvailableFeaturesAsync.
    /// </summary>
    /// <param name="hardwareId">The hardwareId<see cref="string"/>.</param>
    /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/>.</param>
    /// <returns>The <see cref="Task{List{IFeature}}"/>.</returns>
    public async Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, CancellationToken cancellationToken)
    {
        _logger.Info("{Class}.{Method} called. {hardwareId}", nameof(SeatApiClient), nameof(GetAvailableFeaturesAsync), hardwareId);
        Stopwatch? stopwatch = Stopwatch.StartNew();

        try
        {
            // The body is a one-key JSON object, so a hardware id of abc is sent as
            // {"hardwareId":"abc"}.
            var body = new Dictionary<string, string>() { ["hardwareId"] = hardwareId };
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // The response has already passed HttpResponseChecks.EnsureSuccessAsync inside the
            // retry loop before it comes back here.
            HttpResponseMessage response = await PostJsonAsync(HttpPaths.AvailableFeatures, content, hardwareId, cancellationToken);
            var stringResult = await ReadResponseAsync(response);

            // The stopwatch stops before deserialization, so the logged time covers the posting,
            // retrying and body reading, but not the parsing.
            stopwatch.Stop();
            // The reply must be a JSON array of strings, such as ["A","B"]. A body of the literal
            // null deserializes to null, which is handled below.
            var features = JsonConvert.DeserializeObject<string[]>(stringResult);

            if (features == null)
            {
                _logger.Info("{Class}.{Method} Features json is null {response}", nameof(SeatApiClient), nameof(GetAvailableFeaturesAsync), response.ToString());
                // This exception is caught by the catch block below, so it is logged at Error
                // level and rethrown like a network failure.
                throw new ServerCommunicationException("");
            }
            _logger.Info("{Class}.{Method} result = {count}, {features} {elapsedMilliseconds}", nameof(SeatApiClient), nameof(GetAvailableFeaturesAsync), features.Length, string.Join(",", features), stopwatch.ElapsedMilliseconds);
            // Entries for which BasicFeature.FromString returns null are dropped. With ["A","B"]
            // and only A recognised, the list holds one feature, while the log above still reports
            // a count of 2.
            return features.Select(f => (IFeature)BasicFeature.FromString(f)).Where(x => x != null).ToList();
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            // This method logs failures at Error level, whereas the other public methods log
            // theirs at Info.
            _logger.Error($"{nameof(SeatApiClient)}.{nameof(GetAvailableFeaturesAsync)} failed. {{elapsedMilliseconds}}", ex, stopwatch.ElapsedMilliseconds);
            throw;
        }
    }

    /// <summary>
    /// The ReserveSeatRequest.
    /// </summary>
    private class ReserveSeatRequest
    {
        /// <summary>
        /// Gets or sets the productVersion.
        /// </summary>
        public string productVersion { get; set; }

        /// <summary>
        /// Gets or sets the seatFeatures.
        /// </summary>
        public List<string> seatFeatures { get; set; }

        /// <summary>
        /// Gets or sets the hardwareId.
        /// </summary>
        public string hardwareId { get; set; }
    }

    /// <summary>
    /// The ReservationResponse.
    /// </summary>
    private class ReservationResponse
    {
        /// <summary>
        /// Gets or sets the ReservationToken.
        /// </summary>
        public string? ReservationToken { get; set; }
    }

    /// <summary>
    /// The ReserveSeatAsync.
    /// </summary>
    /// <param name="requestedFeatures">The requestedFeatures<see cref="List{IFeature}"/>.</param>
    /// <param name="productVersion">The productVersion<see cref="ProductMajorVersion"/>.</param>
    /// <param name="hardwareId">The hardwareId<see cref="string"/>.</param>
    /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/>.</param>
    /// <returns>The <see cref="Task{SeatToken}"/>.</returns>
    public async Task<SeatToken> ReserveSeatAsync(List<IFeature> requestedFeatures, ProductMajorVersion productVersion, string hardwareId, CancellationToken cancellationToken)
    {
        // Duplicates are removed by their string form, so two features that both render as X are
        // sent as one entry, in order of first appearance.
        var featuresStrings = requestedFeatures.Select(f => f.ToString()).Distinct().ToList();
        _logger.Trace("{Class}.{Method} called. {ProductMajorVersion} {Features} {hardwareId}", nameof(SeatApiClient), nameof(ReserveSeatAsync), productVersion, string.Join(",", featuresStrings), hardwareId);
        Stopwatch? stopwatch = Stopwatch.StartNew();
        // Starts empty, so a failure before any response arrives logs an empty response value.
        string result = string.Empty;

        try
        {
            // The lower-case property names are serialized unchanged, giving
            // {"productVersion":…,"seatFeatures":[…],"hardwareId":…}.
            var reserveSeatRequest = new ReserveSeatRequest
            {
                productVersion = productVersion.ToString(),
                seatFeatures = featuresStrings,
                hardwareId = hardwareId,
            };

            var content = new StringContent(JsonConvert.SerializeObject(reserveSeatRequest), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await PostJsonAsync(HttpPaths.ReserveSeat, content, hardwareId, cancellationToken);
            // HttpResponseMessage.ToString gives the status and headers, not the body. It is kept
            // only for the log lines.
            result = response.ToString();

            // Newtonsoft matches ReservationToken without regard to case. If the body is the
            // literal null, reading the property throws, and the catch below logs that and
            // rethrows it.
            var resultToken = JsonConvert.DeserializeObject<ReservationResponse>(await ReadResponseAsync(response)).ReservationToken;
            var seatToken = SeatToken.TryParse(resultToken);
            stopwatch.Stop();
            _logger.Info("{Class}.{Method} result. {hardwareId} {seatToken}, {response} {elapsedMilliseconds}", nameof(SeatApiClient), nameof(ReserveSeatAsync), hardwareId, seatToken, result, stopwatch.ElapsedMilliseconds);

            return seatToken;
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            // The exception message and hardware id are built into the template text. The response
            // text is filled in only if the post itself succeeded.
            _logger.Info($"{nameof(SeatApiClient)}.{nameof(ReserveSeatAsync)} failed. {hardwareId} {ex.Message} {{response}} {{elapsedMilliseconds}}", result, stopwatch.ElapsedMilliseconds);
            throw;
        }
    }

    /// <summary>
    /// The ReleaseSeatAsync.
    /// </summary>
    /// <param name="seatToken">The seatToken<see cref="SeatToken"/>.</param>
    /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/>.</param>
    /// <returns>The <see cref="Task"/>.</returns>
    public async System.Threading.Tasks.Task ReleaseSeatAsync(SeatToken seatToken, CancellationToken cancellationToken)
    {
        // seatToken is read here, before the try, so a null token throws without reaching the
        // failure log below.
        _logger.Info("{Class}.{Method} called. {hardwareId} {seatToken}", nameof(SeatApiClient), nameof(ReleaseSeatAsync), seatToken.HardwareId, seatToken.ToString());
        Stopwatch? stopwatch = Stopwatch.StartNew();
        string result = string.Empty;

        try
        {
            // The body carries the token string under the HttpPaths.ReservationHeader key, the
            // same shape that RefreshSeatAsync sends.
            var body = new Dictionary<string, string>() { [HttpPaths.ReservationHeader] = seatToken.ToString() };
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // The reply body is never read. The release counts as successful once PostJsonAsync
            // returns without throwing.
            HttpResponseMessage response = await PostJsonAsync(HttpPaths.ReleaseSeat, content, seatToken.HardwareId, cancellationToken);
            // As with reserve, this keeps the status and headers text only for logging.
            result = response.ToString();

            stopwatch.Stop();
            _logger.Info("{Class}.{Method} response. {hardwareId} {seatToken} {response} {elapsedMilliseconds}", nameof(SeatApiClient), nameof(ReleaseSeatAsync), seatToken.HardwareId, seatToken.ToString(), result, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            _logger.Info($"{nameof(SeatApiClient)}.{nameof(ReleaseSeatAsync)} failed. {ex.Message} {seatToken.HardwareId} {{seatToken}} {{response}} {{elapsedMilliseconds}}", seatToken.ToString(), result, stopwatch.ElapsedMilliseconds);
            throw;
        }
    }

    /// <summary>
    /// The RefreshSeatAsync.
    /// </summary>
    /// <param name="seatToken">The seatToken<see cref="SeatToken"/>.</param>
    /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/>.</param>
    /// <returns>The <see cref="Task{SeatToken}"/>.</returns>
    public async Task<SeatToken> RefreshSeatAsync(SeatToken seatToken, CancellationToken cancellationToken)
    {
        _logger.Info("{Class}.{Method} called. {seatToken}", nameof(SeatApiClient), nameof(RefreshSeatAsync), seatToken);
        Stopwatch? stopwatch = Stopwatch.StartNew();
        string result = string.Empty;

        try
        {
            // This builds the same single-key body that ReleaseSeatAsync sends, but posts it to
            // HttpPaths.RefreshSeat.
            var body = new Dictionary<string, string>() { [HttpPaths.ReservationHeader] = seatToken.ToString() };
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await PostJsonAsync(HttpPaths.RefreshSeat, content, seatToken.HardwareId, cancellationToken);
            result = response.ToString();

            // The returned token is parsed from the server's reply, not copied from the token
            // passed in. A body of null throws here and goes to the catch below.
            var newToken = SeatToken.TryParse(JsonConvert.DeserializeObject<ReservationResponse>(await ReadResponseAsync(response)).ReservationToken);
            stopwatch.Stop();
            _logger.Info("{Class}.{Method}. {seatToken} {newToken} {response} {elapsedMilliseconds}", nameof(SeatApiClient), nameof(RefreshSeatAsync), seatToken, newToken, result, stopwatch.ElapsedMilliseconds);
            return newToken;
        }
        catch (Exception ex)
        {
            stopwatch.Stop();
            // Unlike the other failure logs, the response text is interpolated straight into the
            // template here.
            _logger.Info($"{nameof(SeatApiClient)}.{nameof(RefreshSeatAsync)} failed. {ex.Message} {result} {{elapsedMilliseconds}}", stopwatch.ElapsedMilliseconds);
            throw;
        }
    }

    /// <summary>
    /// The PostJsonAsync.
    /// </summary>
    /// <param name="url">The url<see cref="string"/>.</param>
    /// <param name="content">The content<see cref="StringContent"/>.</param>
    /// <param name="hardwareId">The hardwareId<see cref="string"/>.</param>
    /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/>.</param>
    /// <returns>The <see cref="Task{HttpResponseMessage}"/>.</returns>
    private async Task<HttpResponseMessage> PostJsonAsync(string url, StringContent content, string hardwareId, CancellationToken cancellationToken)
    {
        // Used only for logging. The post below passes the relative url and lets HttpClient
        // resolve it, so with a BaseAddress ending in /api/ and a url of x the log shows …/api/x.
        // With no BaseAddress it shows the url alone.
        string requestUrl = string.Concat(_httpClient.BaseAddress?.ToString(), url);
        _logger.Info($"{nameof(SeatApiClient)}.{nameof(PostJsonAsync)} {hardwareId} {{method}} {{url}}", "POST", requestUrl);

        // The lambda assigns this variable, so after the retries it holds the response from the
        // last attempt that ran.
        HttpResponseMessage? response = null;
        // The status check runs inside the retried delegate, so its exception reaches
        // RequestRunner rather than going straight to the caller. Every attempt posts the same
        // content instance.
        await RequestRunner.RunWithRetryAsync(async () =>
        {
            response = await _httpClient!.PostAsync(url, content, cancellationToken);
            _logger.Info($"{nameof(SeatApiClient)}.{nameof(PostJsonAsync)} response. {hardwareId} {{statusCode}} {{status}} {{reason}} {{method}} {{url}} {{response}}", (int)response.StatusCode, response.StatusCode, response.ReasonPhrase, "POST", requestUrl, response.ToString());
            await HttpResponseChecks.EnsureSuccessAsync(response);
        });

        // This is the last response assigned inside the retry delegate.
        return response;
    }

    /// <summary>
    /// The ReadResponseAsync.
    /// </summary>
    /// <param name="response">The response<see cref="HttpResponseMessage"/>.</param>
    /// <returns>The <see cref="Task{string}"/>.</returns>
    private static async Task<string> ReadResponseAsync(HttpResponseMessage response)
    {
        // No cancellation token is passed here, so reading the body cannot be cancelled by the
        // caller's token.
        var stringResult = await response.Content.ReadAsStringAsync();

        // Only null fails here. An empty string passes through, and the callers' deserializers
        // handle it.
        if (stringResult == null)
        {
            _logger.Info("Received a null response from the API: {response}", response.ToString());
            throw new ServerCommunicationException("Received a null response from the API");
        }

        // Only the length and the response headers are logged, at Debug level, not the body
        // itself.
        _logger.Debug($"Received a response of {stringResult.Length} characters. {{response}}", response.ToString());
        return stringResult;
    }

    #endregion
}

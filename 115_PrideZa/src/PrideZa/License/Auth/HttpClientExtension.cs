namespace PrideZa.License.Auth
{
    using System;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using PrideZa.Diagnostics;

    /// <summary>
    /// Extends HttpClient methods to make the calls more resistant.
    /// </summary>
    public static class HttpClientExtension
    {
        /// <summary>
        /// Logger of the extension methods.
        /// </summary>
        private static readonly IIdeaLogger Logger = Licensing.SingletonHolder098.Invoke(Licensing.ResourceStrings.GetString(15454), default(LoggerCreationOptions));

        /// <summary>
        /// Post a request.
        /// </summary>
        /// <param name="httpClient">Extended method for this HTTP client. The httpClient.BaseUrl affects the final URL.</param>
        /// <param name="requestUri">The resulting URL is made by httpClient.BaseUrl + requestUri.</param>
        /// <param name="originalContent">The request POST content.</param>
        /// <param name="cancellationToken">Cancellation token of the primary call.</param>
        /// <returns>The resulting response.</returns>
        public static async Task<HttpResponseMessage> PostWithCanceledTaskHandlingAsync(this HttpClient httpClient, string requestUri, HttpContent originalContent, CancellationToken cancellationToken)
        {
            // The original content is read and disposed up front because HttpContent cannot be
            // sent twice; the retry below needs fresh content built from these strings.
            var (bodyText, bodyCopy) = await originalContent.ConvertToStringAndDispose();

            return await RetryOnTaskCanceledAsync(async () =>
            {
                // New content is created on every attempt, so the second call never reuses a
                // disposed body.
                return await httpClient.PostAsync(requestUri, Licensing.InstanceHolder62.Invoke(bodyText, Licensing.InternalSentinelTwo.Invoke(), bodyCopy), cancellationToken);
            });
        }

        /// <summary>
        /// Converts HttpContent content into a string and disposes the input HttpContent. Can be used before SendAsync / PostAsync.
        /// </summary>
        /// <param name="originalContent">Content to stringify.</param>
        /// <returns>Tuple, the first item is the content, the second item is taken from the StringContent.</returns>
        public static async Task<(string, string)> ConvertToStringAndDispose(this HttpContent originalContent)
        {
            string item = await originalContent.ReadAsStringAsync();
            // The second value is only meaningful when the input is StringContent; other content
            // types pass null into this chain.
            string item2 = Licensing.ContentBufferReader.Execute(Licensing.SingletonHolder054.Execute(Licensing.StringContentAccessor.Execute((originalContent as StringContent))));
            // Disposing here means the caller must not touch the original content after this call.
            Licensing.SingletonHolder1092.Execute(originalContent);
            return (item, item2);
        }

        /// <summary>
        /// Retries the request once if a TaskCanceledException occurs.
        /// </summary>
        /// <param name="sendFunc">The original lambda function that executes the planned request using HttpClient.</param>
        /// <returns>The response.</returns>
        /// <exception cref="HttpRequestException">From the most inner request.</exception>
        private static async Task<HttpResponseMessage> RetryOnTaskCanceledAsync(Func<Task<HttpResponseMessage>> sendFunc)
        {
            // Only one retry is made; a second TaskCanceledException, or any other exception,
            // propagates to the caller.
            try
            {
                return await sendFunc();
            }
            catch (TaskCanceledException value)
            {
                // The first cancellation is logged with its message before retrying, so timeouts
                // stay visible even when the retry succeeds.
                Licensing.SingletonHolder0032.Execute(HttpClientExtension.Logger, Licensing.SingletonHolder077.Invoke(Licensing.ResourceStrings.GetString(33181), Licensing.ExceptionMessageFormatter.Execute(value), Licensing.ResourceStrings.GetString(33224)), null);
                // The retry reuses the same cancellation token, so a token that was really
                // cancelled fails again here.
                return await sendFunc();
            }
        }
    }
}

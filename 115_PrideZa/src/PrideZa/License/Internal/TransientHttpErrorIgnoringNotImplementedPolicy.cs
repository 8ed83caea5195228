/*
 * Builds a Polly retry policy for async HTTP calls: an HttpRequestException or a response whose
 * status is judged transient triggers up to three retries, after which the last outcome goes back
 * to the caller. Each response is logged with its method, URI and numeric and named status before
 * it is classified.
 */
using System;
using System.Net;
using System.Net.Http;
using PrideZa.Diagnostics;
using Polly;

namespace PrideZa.License.Internal
{
    public static class TransientHttpErrorIgnoringNotImplementedPolicy
    {
        private static readonly IIdeaLogger logger = LoggerFactory.CreateLogger("PrideZa.License.Internal.TransientHttpErrorIgnoringNotImplementedPolicy", LoggerCreationOptions.None); 

        public static IAsyncPolicy<HttpResponseMessage> GetRetryPolicy()
        {
            return Policy.Handle<HttpRequestException>()
                .OrResult<HttpResponseMessage>(x => IsTransientHttpError(x))
                .WaitAndRetryAsync(3, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)));
        }

        private static bool IsTransientHttpError(HttpResponseMessage response)
        {
            logger.LogInformation("HTTPpolicy: {0} {1}, {2} ({3})",
                response.RequestMessage.Method, response.RequestMessage.RequestUri, (int)response.StatusCode, response.StatusCode);

            switch (response.StatusCode)
            {
                case HttpStatusCode.RequestTimeout: // 408
                case HttpStatusCode.InternalServerError: // 500
                case HttpStatusCode.BadGateway: // 502
                case HttpStatusCode.ServiceUnavailable: // 503
                case HttpStatusCode.GatewayTimeout: // 504
                case HttpStatusCode.HttpVersionNotSupported: // 505
                    return true;
                case HttpStatusCode.NotImplemented: // 501
                default:
                    return false;
            }
        }
    }
}

/*
 * Builds a Polly retry policy for HTTP calls. A call is retried when it throws
 * HttpRequestException or when IsTransientHttpError accepts the response status, with a growing
 * wait between tries. A 501 Not Implemented response and every status not listed go straight back
 * to the caller.
 */
using System;
using System.Net;
using System.Net.Http;
using PrideZa.Diagnostics;
using Polly;

namespace PrideZa.License.Seat
{
    public static class TransientHttpErrorIgnoringNotImplementedPolicy
    {
        private static readonly IIdeaLogger _logger = LoggerFactory.CreateLogger(typeof(TransientHttpErrorIgnoringNotImplementedPolicy).Name);

        public static IAsyncPolicy<HttpResponseMessage> GetRetryPolicy() =>
            Policy
            .Handle<HttpRequestException>()
            .OrResult<HttpResponseMessage>(static r => IsTransientHttpError(r))
            .WaitAndRetryAsync(3, static c => TimeSpan.FromSeconds(Math.Pow(2, c)));

        private static bool IsTransientHttpError(HttpResponseMessage httpResponseMessage)
        {

            _logger.Debug("Intercepted http request {0} {1}", httpResponseMessage.RequestMessage.Method, httpResponseMessage.RequestMessage.RequestUri, (int)httpResponseMessage.StatusCode, httpResponseMessage.StatusCode);

            return httpResponseMessage.StatusCode switch
            {
                // Add Http status codes that are transient here
                HttpStatusCode.RequestTimeout or
                HttpStatusCode.InternalServerError or
                HttpStatusCode.BadGateway or
                HttpStatusCode.ServiceUnavailable or
                HttpStatusCode.GatewayTimeout or
                HttpStatusCode.HttpVersionNotSupported => true,

                // Do not retry on 501 Not Implemented
                HttpStatusCode.NotImplemented => false,
                _ => false
            };
        }
    }

}

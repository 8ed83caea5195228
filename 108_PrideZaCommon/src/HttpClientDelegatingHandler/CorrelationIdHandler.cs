namespace PrideZa.Common.HttpClientDelegatingHandler
{
	using System;
	using System.Linq;
	using System.Net.Http;
	using System.Threading;
	using System.Threading.Tasks;

	using PrideZa.Diagnostics;

	/// <summary>
	/// Gives each request a trace id header unless it already has one, and logs the send, response
	/// and failure.
	/// </summary>
	public class CorrelationIdHandler : DelegatingHandler
	{
		/// <summary>
		/// Ideatrack logger.
		/// </summary>
		static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("http.correlationid.handler");

		/// <summary>
		/// Sends the HTTP message request with a attached correlation id header.
		/// </summary>
		/// <param name="request">The request to be sent.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>The task with the result of sent request.</returns>
		protected override async Task<HttpResponseMessage> SendAsync(
			HttpRequestMessage request,
			CancellationToken cancellationToken)
		{
			string correlationId = string.Empty;
			try
			{
				// An existing id is kept, so the value survives retries of the same request.
				if (!request.Headers.Contains("X-Amzn-Trace-Id"))
				{
					// Takes 24 hex characters of a GUID without dashes, e.g. Root=1-<8 hex chars>-<24
					// hex chars>, with the second part being Unix seconds as 8 hex digits.
					string id = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 24);
					correlationId = $"Root=1-{DateTimeOffset.Now.ToUnixTimeSeconds().ToString("x8")}-{id}";
					request.Headers.Add("X-Amzn-Trace-Id", correlationId);
				}
				else
				{
					correlationId = GetCorrelationId(request);
				}

				ideaLogger.LogDebug("Sending HTTP {RequestMethod} request to '{RequestUri}' with id '{CorrelationId}'.", request.Method, request.RequestUri, correlationId);

				var response = await base.SendAsync(request, cancellationToken);

				ideaLogger.LogDebug("Received HTTP response {ResponseStatusCode} ({ResponseStatus}) for request with id '{CorrelationId}'.", (int)response.StatusCode, response.StatusCode, correlationId);

				return response;
			}
			catch (Exception ex)
			{
				ideaLogger.LogDebug(
					"Processing of the correlation id enhanced HTTP {RequestMethod} request to '{RequestUri}' with id '{CorrelationId}' failed: {ErrorMessage}",
					request.Method,
					request.RequestUri,
					correlationId,
					ex.Message);
				// Only logs; the exception still propagates to the caller.
				throw;
			}
		}

		public static string GetCorrelationId(HttpRequestMessage request)
		{
			// Single throws if the header occurs more than once.
			return request.Headers.GetValues("X-Amzn-Trace-Id").Single();
		}
	}
}

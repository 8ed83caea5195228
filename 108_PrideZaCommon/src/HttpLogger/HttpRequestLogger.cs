using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common.HttpCorrelationId;
using PrideZa.Diagnostics;

namespace PrideZa.Common.HttpLogger
{
	/// <summary>
	/// SyneLin specific implementation of <see cref="DelegatingHandler"/>.
	/// For log every http request and response
	/// </summary>
	public class HttpRequestLogger : DelegatingHandler
	{
		/// <summary>
		/// Handler that logs each request and its response or failure with the correlation id and
		/// elapsed milliseconds.
		/// </summary>
		private readonly IIdeaLogger ideaLogger;
		
		public HttpRequestLogger(string loggerName = "common.http.request", LoggerCreationOptions options = LoggerCreationOptions.EnsureUniqueName)
		{
			ideaLogger = IdeaDiagnostics.GetLogger(loggerName, options: options);
		}

		/// <summary>
		/// Format: {RequestMethod} {RequestUri}
		/// Message highlight: {RequestMethod} {RequestUri} [{RequestStatus}] [{DurationMs} ms]
		/// </summary>
		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var sw = Stopwatch.StartNew();
			// Read before sending; it is empty unless an earlier handler or the caller already
			// added the trace header.
			string correlationId = request.GetCorrelationId();
			try
			{
				ideaLogger.LogDebug("Sending HTTP request {RequestMethod} '{RequestUri}' with id '{CorrelationId}'.", request.Method, request.RequestUri, correlationId);
				var response = await base.SendAsync(request, cancellationToken);
				// Stopped only on success; on failure the elapsed time is read while the stopwatch
				// is still running.
				sw.Stop();
				ideaLogger.LogDebug("Received HTTP response {ResponseStatusCode} ({ResponseStatus}) for HTTP request {RequestMethod} '{RequestUri}' with id '{CorrelationId}' after {Elapsed} ms.",
					(int)response.StatusCode, response.StatusCode, request.Method, request.RequestUri, correlationId, sw.ElapsedMilliseconds);
				return response;
			}
			catch (Exception ex)
			{
				string exMessage = ex.Message;
				// The exception text is passed as an argument, so braces in it are not read as
				// part of the template.
				ideaLogger.LogDebug("Processing of the HTTP request {RequestMethod} '{RequestUri}' with id '{CorrelationId}' failed with error '{ErrorMessage}' ({ExceptionType}) after {Elapsed} ms.",
					request.Method, request.RequestUri, correlationId, exMessage, ex.GetType().Name, sw.ElapsedMilliseconds);
				// Rethrown unchanged so callers see the original exception and stack.
				throw;
			}
		}
	}
}

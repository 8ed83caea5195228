/*
 * Attaches a bearer token to each outgoing request and sends the request through a Polly retry
 * policy. Each attempt parses the JSON body for a requestId that is used only in log messages,
 * asks the token provider for a token, sets the Authorization header and passes the request down
 * the handler chain. A 401 response or any thrown exception triggers a retry. Before retrying
 * after a 401, the retry callback asks the provider for a fresh token from the identity server,
 * and a failure there is logged and ignored.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net;
using System.Text.Json;
using System.Threading;
using Polly;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using Polly.Retry;
using PrideZa.License.Auth;
using PrideZa.Common;
using IdeaLoggerFactory = PrideZa.Common.IdeaLoggerFactory;

namespace Licensing
{
    class TokenRefreshHandler : DelegatingHandler
    {
		private readonly IAccessTokenProvider _accessTokenProvider;
		private readonly AsyncRetryPolicy<HttpResponseMessage> _retryPolicy;
		/// <summary>
		/// One static logger is shared by all instances and writes only to file.
		/// </summary>
		private static readonly IIdeaLogger _logger = IdeaLoggerFactory.CreateAggregate(LoggerTypes.LicensingClient, LoggerCreationOptions.FileOnly);

		public TokenRefreshHandler(IAccessTokenProvider accessTokenProvider)
		{
			this._accessTokenProvider = accessTokenProvider;
			// RetryAsync without a count retries once, so a request is sent at most twice, and the
			// callback runs between the two attempts.
			this._retryPolicy = Policy.HandleResult<HttpResponseMessage>(IsTimeoutResult)
				.Or<Exception>() // response null
				.RetryAsync((result, number) => RetryAsyncAction(result, number));
		}

		/// <summary>
		/// Returns true only for a 401 status, and a null response gives false. It also reads the
		/// request body so it can be logged with the Forbidden headers.
		/// </summary>
		private bool IsTimeoutResult(HttpResponseMessage response)
        {
			string content = response?.RequestMessage?.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
			bool retry = response?.StatusCode == HttpStatusCode.Unauthorized;
			if (retry)
            {
				// A missing header or a null first value is logged as the empty string.
				string forbiddenCode = response.Headers.TryGetValues("Forbidden-Code", out var codeValues) ? codeValues.FirstOrDefault()?.Normalize() ?? "" : "";
				string forbiddenDesc = response.Headers.TryGetValues("Forbidden-Description", out var descValues) ? descValues.FirstOrDefault()?.Normalize() ?? "" : "";
				_logger.LogInformation("Community REST API response status code:{StatusCodeNumber} retry:{StatusCode} {ForbiddenCode} {ForbiddenDescription} request:{Content}", (int)response.StatusCode, response.StatusCode, forbiddenCode, forbiddenDesc, content);
			}

			return retry;
		}

		private async Task RetryAsyncAction(DelegateResult<HttpResponseMessage> result, int number)
		{
			//if previous request failed because of invalid token(Unauthorized)- get a new token and retry
			string requestContent = null;
			// An exception has no response to inspect, so only a message excerpt is logged and no
			// new token is requested, but the retry still runs.
			if (result.Exception != null)
			{
				if (result.Exception.Message != null && result.Exception.Message.Contains("ClientHash"))
				{
					int start = result.Exception.Message.IndexOf("ClientHash");
					// The excerpt starts at "ClientHash" and is capped at 30 characters or the
					// rest of the message. For a 50-character message with the match at index 35,
					// it takes 15 characters.
					requestContent = result.Exception.Message.Substring(start, Math.Min(30, result.Exception.Message.Length - start)).Normalize();
				}

				_logger.LogWarning(">Licence watcher retry issue request:{Request} call nr:{RetryCount}", result.Exception, requestContent, number);
				return;
			}

			requestContent = result.Result?.RequestMessage?.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
			_logger.LogInformation(">Licence watcher retry issue status:{StatusCodeNumber} {StatusCode} \n {Request} call nr:{RetryCount}", (int)result.Result.StatusCode, result.Result.StatusCode, requestContent, number);

			if (result.Result.StatusCode == HttpStatusCode.Unauthorized)
			{
				_logger.LogInformation(">issue license try to get new token request:{Request} call nr:{RetryCount}", requestContent, number);
				try
				{
					// The returned token is not used here, because the next attempt asks the
					// provider again in SendAsync.
					await this.AcquireTokenAsync(requestContent);
				}
				catch (Exception ex)
				{
					//ignore that new token was not retrieve
					_logger.LogWarning(">Licence watcher try to get new token did not succeed request:{Request}", ex, requestContent);
				}
			}
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) => await this._retryPolicy.ExecuteAsync(async () =>
		{
			var requestContent = request.Content?.ReadAsStringAsync().GetAwaiter().GetResult();
			var requestId = "";
			// Any parse failure is swallowed and leaves requestId empty. This includes a null or
			// non-JSON body and a missing requestId property.
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(requestContent))
				{
					requestId = doc.RootElement.GetProperty("requestId").GetString();
				}
			}
			catch { };
			AccessToken accessToken = await this.GetAccessTokenAsync(requestId);
			_logger.LogInformation(">CredentialsTokenHandler-token received requestId:{RequestId}", requestId);

			// The header is set inside the retried delegate, so each attempt replaces it with the
			// token the provider returns at that moment.
			request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken.PlainTextValue);
			return await base.SendAsync(request, cancellationToken);
		});

		/// <summary>
		/// tokenName is used only in log messages.
		/// </summary>
		private async Task<AccessToken> AcquireTokenAsync(string tokenName)
		{
			_logger.LogInformation(">Licence watcher requesting new token {TokenName}", tokenName);
			AccessToken accessToken = await this._accessTokenProvider.GetAccessTokenFromIdentityServerAsync(CancellationToken.None);
			_logger.LogInformation(">Licence watcher new token received {TokenName}", tokenName);
			return accessToken;
		}

		public async Task<AccessToken> GetAccessTokenAsync(string tokenName)
		{
			_logger.LogInformation(">CredentialsTokenHandler-get token {TokenName}", tokenName);
			AccessToken accessToken = await this._accessTokenProvider.GetAccessTokenAsync(CancellationToken.None);
			_logger.LogInformation(">CredentialsTokenHandler-token ready {TokenName}", tokenName);
			return accessToken;
		}
	}
}

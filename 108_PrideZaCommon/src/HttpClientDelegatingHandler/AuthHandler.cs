namespace PrideZa.Common.HttpClientDelegatingHandler
{
	using System;
	using System.Diagnostics;
	using System.IdentityModel.Tokens.Jwt;
	using System.IO;
	using System.Linq;
	using System.Net.Http;
	using System.Net.Http.Headers;
	using System.Reflection;
	using System.Threading;
	using System.Threading.Tasks;

	using PrideZa.Diagnostics;
	using PrideZa.FileLocking;

	using Polly;
	using Polly.Retry;

	/// <summary>
	/// Adds a bearer token read from a locked local file; an unauthorized reply or any exception
	/// triggers one token refresh and one retry.
	/// </summary>
	public class AuthHandler : DelegatingHandler
	{
		/// <summary>
		/// Ideatrack logger.
		/// </summary>
		static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("http.auth.handler");

		/// <summary>
		/// <para>
		/// Timestamp of the last attempt to refresh the token.
		/// </para>
		/// <para>
		/// <c>null</c> if never since the process start.
		/// </para>
		/// </summary>
		static DateTime? lastTokenRefreshTimeStamp = null;

		/// <summary>
		/// <para>
		/// Interval during which token refresh does not occur repeatedly.
		/// </para>
		/// </summary>
		static readonly TimeSpan TokenRefreshValidity = TimeSpan.FromSeconds(60);

		/// <summary>
		/// <para>
		/// The policy used by the handler.
		/// </para>
		/// </summary>
		private readonly AsyncRetryPolicy<HttpResponseMessage> authorizationEnsuringPolicy = Policy
			.HandleResult<HttpResponseMessage>(response =>
			{
				// Throws if the request lacks exactly one trace id header, so this handler relies
				// on that header being set earlier in the pipeline.
				string correlationId = GetCorrelationId(response.RequestMessage);

				bool unauthorized = response.StatusCode == System.Net.HttpStatusCode.Unauthorized;

				if (unauthorized)
				{
					ideaLogger.LogDebug("HTTP response {ResponseStatusCode} ({ResponseStatus}) implies retry for request with id '{CorrelationId}'.", (int)response.StatusCode, response.StatusCode, correlationId);
				}
				else
				{
					ideaLogger.LogTrace("HTTP response {ResponseStatusCode} ({ResponseStatus}) for request with id '{CorrelationId}'.", (int)response.StatusCode, response.StatusCode, correlationId);
				}

				return unauthorized;
			})
			.Or<Exception>()
			.RetryAsync(
				(outcome, retryNumber) =>
				{
					// Result is null when the attempt ended in an exception, so there is no
					// request message to read the id from.
					if (outcome.Result != null)
					{
						string correlationId = GetCorrelationId(outcome.Result.RequestMessage);
						ideaLogger.LogDebug("Refreshing the authentication token to retry the HTTP request with id '{CorrelationId}'.", correlationId);
						outcome.Result.Dispose();
					}
					else
					{
						ideaLogger.LogDebug("Refreshing the authentication token to retry the HTTP request without known id.");
					}

					// Runs before the single retry; if it throws, that exception replaces the
					// original outcome.
					RefreshToken();
				});

		/// <summary>
		/// Sends the HTTP message request with the authentication token.
		/// </summary>
		/// <param name="request">The request to be sent.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>The task with the result of sent request.</returns>
		protected override async Task<HttpResponseMessage> SendAsync(
			HttpRequestMessage request,
			CancellationToken cancellationToken)
		{
			// The same request object is sent again on retry, and the header is reassigned each
			// attempt so the refreshed token is used.
			return await authorizationEnsuringPolicy
				.ExecuteAsync(
					async () =>
					{
						string correlationId = string.Empty;
						try
						{
							correlationId = GetCorrelationId(request);

							var token = RetrieveToken();
							// Keeps only the last six characters for logging; a token shorter than
							// six characters makes Substring throw.
							var maskedToken = "***" + token.Substring(token.Length - 6);
							ideaLogger.LogTrace("Setting the Bearer authentication header to '" + maskedToken + "'.");
							request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

							ideaLogger.LogDebug("Using authentication token '{AuthenticationToken}' for HTTP request with id '{CorrelationId}'.", maskedToken, correlationId);

							return await base.SendAsync(request, cancellationToken);
						}
						catch (Exception ex)
						{
							ideaLogger.LogDebug(
								"Processing of the autheticated HTTP {RequestMethod} request to '{RequestUri}' with id '{CorrelationId}' failed: {ErrorMessage}",
								request.Method,
								request.RequestUri, correlationId, ex.Message);
							// Rethrowing lets the policy see the exception and trigger a refresh
							// and retry.
							throw;
						}
					});
		}

		/// <summary>
		/// Single throws if the header is absent or repeated.
		/// </summary>
		private static string GetCorrelationId(HttpRequestMessage request)
		{
			return request.Headers.GetValues("X-Amzn-Trace-Id").Single();
		}

		private static string GetSyneLinDirPath()
		{
			var appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			return Path.Combine(appDataFolderPath, "SYNELIN");
		}

		private static void GetTokenPaths(out string tokenPath, out string tokenLockPath)
		{
			string syneLinDir = GetSyneLinDirPath();
			tokenPath = Path.Combine(syneLinDir, "AuthenticationToken.txt");
			tokenLockPath = Path.Combine(syneLinDir, "AuthenticationToken.txt.lock");
		}

		private static void GetTokenRefreshLockPath(out string tokenRefreshLockPath)
		{
			string syneLinDir = GetSyneLinDirPath();
			tokenRefreshLockPath = Path.Combine(syneLinDir, "AuthenticationToken.refresh.lock");
		}

		private static void RefreshToken()
		{
			// Take a lock to prevent multiple concurrent runs of the license process, used for the token refresh.
			GetTokenRefreshLockPath(out var lockFilePath);

			GetTokenPaths(out var tokenPath, out _);
			ideaLogger.LogDebug("Requesting authentication token refresh into '{tokenPath}'.", tokenPath);

			// The lock spans the timestamp check and the process run, so concurrent callers
			// serialize and later ones can see the fresh timestamp and skip.
			using (new LockFile(lockFilePath))
			{
				if (lastTokenRefreshTimeStamp != null)
				{
					// A refresh within the last 60 seconds is skipped, e.g. one at 10:00:30
					// suppresses a second at 10:01:00, so parallel failures start the tool once.
					if (DateTime.Now.Subtract(lastTokenRefreshTimeStamp.Value) < TokenRefreshValidity)
					{
						ideaLogger.LogDebug("Token has recently been refreshed, skipping this request.");
						return;
					}
				}

				// CodeBase is a file URI; it is converted to an unescaped local path so that
				// License.exe is looked for next to this assembly.
				var assemblyLocation = Assembly.GetExecutingAssembly().CodeBase;
				var assemblyLocationUri = new UriBuilder(assemblyLocation);
				var assemblyLocationPath = Uri.UnescapeDataString(assemblyLocationUri.Path);
				var assemblyPath = Path.GetDirectoryName(assemblyLocationPath);
				var licensePath = Path.Combine(assemblyPath, "License.exe");

				// Start the license process with arguments for fetching authentication token.
				var startInfo = new ProcessStartInfo
				{
					FileName = licensePath,
					Arguments = "/refresh-token",
					UseShellExecute = false,
					CreateNoWindow = true,
				};

				ideaLogger.LogDebug("Starting '" + startInfo.FileName + "' with args '" + startInfo.Arguments + "'.");

				using (Process proc = Process.Start(startInfo))
				{
					ideaLogger.LogDebug($"Started '{startInfo.FileName}' with pid {proc.Id}.");

					// Wait until the license process is over and check whether it did not fail
					proc.WaitForExit();
					var exitCode = proc.ExitCode;

					ideaLogger.LogDebug($"License refresh auth token process with id {proc.Id} has exited with exit code {exitCode}.");

					if (exitCode != 0)
					{
						throw new Exception($"License refresh auth token failed with exit code {exitCode}.");
					}
				}

				// Set only on success, so a failed refresh does not suppress the next attempt.
				lastTokenRefreshTimeStamp = DateTime.Now;
				ideaLogger.LogDebug("Token successfully refreshed.");
			}
		}

		/// <summary>
		/// <para>
		/// Retrieves the token from the file system.
		/// </para>
		/// <para>
		/// Meant for being called by the ecosystem before sending the HTTP request.
		/// </para>
		/// </summary>
		/// <returns>The retrieved token.</returns>
		public static string RetrieveToken()
		{
			GetTokenPaths(out var tokenPath, out var tokenLockPath);

			ideaLogger.LogDebug("Loading authentication token from '" + tokenPath + "'.");

			// Never read the token while it is being overwritten by a refresh.
			using (new LockFile(tokenLockPath))
			{
				// Reads under the token lock so a partly written file is not parsed.
				var rawToken = File.ReadAllText(tokenPath);
				// Parsing without validation still throws on a malformed token, which the policy
				// treats as a reason to refresh.
				var token = new JwtSecurityTokenHandler().ReadJwtToken(rawToken);

				var accountId = token.Payload.Sub;
				ideaLogger.LogDebug("Detected user account ID '" + accountId + "'.");
				// Tags all later diagnostics with the subject of the most recently read token.
				IdeaDiagnostics.SetGlobalScopeTag("idea.user.accountid", accountId);

				return rawToken;
			}
		}
	}
}

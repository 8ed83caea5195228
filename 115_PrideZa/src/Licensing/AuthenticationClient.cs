/*
 * Signs a user in to an OAuth2 token service and renews their tokens through the IdentityModel
 * extensions on a shared HttpClient. Each sign-in or renewal first fetches the discovery document
 * from the client's base address. It then posts a password grant or a refresh-token grant to the
 * token endpoint that document names. Every response, discovery included, passes through
 * ThrowIfHasErrors, which turns error responses into typed exceptions before any token is read.
 * Sign-out makes no network call.
 */
using PrideZa.Common;
using PrideZa.Diagnostics;
using IdentityModel.Client;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;
using System;
using System.Web;
using System.Net;
using SyneLin.OpenModel.Application;
using PrideZa.Translation;
using PrideZa.License.Auth;

namespace Licensing
{
	/// <summary>
	/// A client implementation of the authentication service that calls the web API using a HTTP client
	/// Wraps HTTP client from IdentityModel package
	/// </summary>
	internal class AuthenticationClient : IAuthenticationWebServiceClient
	{
		/// <summary>
		/// The HttpClient must already have BaseAddress set, because the null-forgiving dereference
		/// throws a NullReferenceException here when it is null.
		/// </summary>
		public AuthenticationClient(HttpClient httpClient)
		{
			_httpClient = httpClient;
			// The cached string serves as the discovery address and as the fallback address in
			// error messages.
			_address = httpClient.BaseAddress!.ToString();
		}

		private static readonly IIdeaLogger Logger = LoggerFactory.Create(ApplicationLogCategories.Authentication);

		/// <summary>
		/// Make a HTTP get request to the API to get the discovery document
		/// This allows us to then have access to all available endpoints
		/// </summary>
		/// <param name="cancellationToken">Allows the operation to be cancelled if necessary when provided by the client</param>
		/// <exception cref="HttpException"></exception>
		private async Task<DiscoveryDocumentResponse> GetDiscoveryDocumentAsync(CancellationToken cancellationToken)
		{
			Logger.LogTrace($"GetDiscoveryDocumentAsync: trying to get discovery document for address='{_address}'");

			// IdentityModel reports discovery failures on the returned response rather than by
			// throwing, so the check that follows is what stops a bad document. It passes a null
			// request because discovery has no ProtocolRequest.
			var document = await _httpClient.GetDiscoveryDocumentAsync(address: _address, cancellationToken);
			await ThrowIfHasErrors($"GetDiscoveryDocumentAsync: trying to get discovery document for address='{_address}' [GET]", null, document);

			return document;
		}

		/// <summary>
		/// Login to API
		/// </summary>
		/// <param name="username">Username</param>
		/// <param name="password">Password</param>
		/// <param name="cancellationToken">Allows the operation to be cancelled if necessary when provided by the client</param>
		public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInAsync(string username, string password, CancellationToken cancellationToken)
		{
			Logger.LogTrace($"SignInAsync: signing in user '{username}'");

			// Discovery is fetched again on every sign-in, with no caching, so the token endpoint
			// always comes from the current document.
			var discoveryDocument = await GetDiscoveryDocumentAsync(cancellationToken);

			// initiate request to token endpoint
			var request = new PasswordTokenRequest();
			request.Address = discoveryDocument.TokenEndpoint;
			request.ClientId = "client";
			request.ClientSecret = "secret";
			request.Scope = "clientApi";
			request.UserName = username;
			request.Password = password;

			Logger.LogDebug("SignInAsync.request {0}", request.Address);
			// This sends a resource owner password grant with the username and password in the
			// form body.
			TokenResponse tokenResponse = await _httpClient.RequestPasswordTokenAsync(request, cancellationToken);
			await ThrowIfHasErrors("SignInAsync", request, tokenResponse);

			// The tokens are built only after the error check has passed, so an error response
			// never reaches these constructors.
			var refreshToken = RefreshToken.Create(tokenResponse.RefreshToken);
			var accessToken = new AccessToken(tokenResponse.AccessToken);

			Logger.LogDebug("SignInAsync: expTime refresh={0}, access={1}, endpoint={2}", refreshToken.ExpirationTime, accessToken.ExpirationTime, request.Address);
			return (refreshToken, accessToken);
		}

		/// <summary>
		/// Sign out
		/// </summary>
		/// <param name="refreshToken"></param>
		public async Task SignOutAsync(RefreshToken refreshToken, CancellationToken cancellationToken = default)
		{
			Logger.LogTrace($"SignOutAsync: refresh token valid till '{refreshToken.ExpirationTime}'");
			// Nothing is sent to the server, and the returned task completes at once.
			await Task.CompletedTask;
		}

		/// <summary>
		/// Update access token with refresh token
		/// </summary>
		/// <param name="refreshToken"></param>
		/// <param name="cancellationToken"></param>
		public async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RenewTokensAsync(RefreshToken refreshToken, CancellationToken cancellationToken)
		{
			Logger.LogTrace("RenewTokensAsync: renewing tokens");

			var discoveryDocument = await GetDiscoveryDocumentAsync(cancellationToken);
			var request = new RefreshTokenRequest();
			request.Address = discoveryDocument.TokenEndpoint;
			request.ClientId = "client";
			request.ClientSecret = "secret";
			// Unlike sign-in, this scope also asks for offline_access.
			request.Scope = "clientApi offline_access";
			request.RefreshToken = refreshToken.Value;

			Logger.LogDebug($"RenewTokensAsync: refreshing token valid till '{refreshToken.ExpirationTime}'", request.Address);

			TokenResponse tokenResponse = await _httpClient.RequestRefreshTokenAsync(request, cancellationToken);
			await ThrowIfHasErrors("RenewTokensAsync", request, tokenResponse);

			// The caller should keep the returned refresh token together with the new access token
			// and use it for the next renewal.
			var newRefreshToken = RefreshToken.Create(tokenResponse.RefreshToken);
			var newAccessToken = new AccessToken(tokenResponse.AccessToken);

			Logger.LogDebug($"RenewTokensAsync: token valid till '{refreshToken.ExpirationTime}' was updated", newRefreshToken.ExpirationTime, newAccessToken.ExpirationTime, request.Address);
			return (newRefreshToken, newAccessToken);
		}

		/// <summary>
		/// Inspects a protocol response inside RequestRunner.RunWithRetryAsync and, on error,
		/// builds exception details from the request (when there is one) and the response, then
		/// throws the most specific exception that fits.
		/// </summary>
		private async Task ThrowIfHasErrors(string endpoint, ProtocolRequest request, ProtocolResponse response)
		{
			await RequestRunner.RunWithRetryAsync(async () =>
			{
				if (response.IsError)
				{
					await HttpResponseValidator.ValidateAsync(() =>
					{
						// For discovery the request is null, so the method and JSON are empty and
						// the address falls back to _address.
						var method = request != null ? request.Method.ToString() : "";
						var address = request != null ? request.Address : _address;
						var requestJson = request != null ? JsonHelper.ToJson(request) : "";
						var error = response.Error;
						var errorType = response.ErrorType.ToString();
						var errorDescription = response is TokenResponse tokenResponse ? tokenResponse.ErrorDescription : "";

						// IdentityModel sets Exception when the HTTP call itself failed, for
						// example when the host is unreachable. This is reported as an unavailable
						// service rather than as an HTTP error.
						if (response.Exception != null)
						{
							Logger.LogError($"{endpoint}: request failed", response.Exception, method, address, error);
							throw new AuthenticationServiceException($"Authentication service '{_address}' is not available", endpoint, method, address, requestJson, error, response.Exception);
						}

						Logger.LogDebug($"{endpoint}, Error='{error}', ErrorType='{errorType}', ErrorDescription='{errorDescription}'", method, address, (int)response.HttpStatusCode, response.HttpStatusCode);

						var ex = new HttpException((int)response.HttpStatusCode, response.HttpErrorReason);
						ex.Data["Error"] = error;
						ex.Data["ErrorType"] = errorType;
						ex.Data["ErrorDescription"] = errorDescription;

						// Example: a 400 response with error invalid_grant and description
						// invalid_username_or_password throws UserException. A 400 with
						// invalid_grant and any other description throws InvalidGrantException.
						// Any other status throws the plain HttpException, with Error, ErrorType
						// and ErrorDescription in its Data.
						if (response.HttpStatusCode == HttpStatusCode.BadRequest)
						{
							if (string.Equals(error, "invalid_grant"))
							{
								if (string.Equals(errorDescription, "invalid_username_or_password"))
								{
									Logger.LogTrace("ThrowIfHasErrors: invalid username or password");
									throw new UserException(ex);
								}
							}
						}
						if (response.HttpStatusCode == HttpStatusCode.BadRequest)
						{
							if (string.Equals(error, "invalid_grant"))
							{
								Logger.LogTrace("ThrowIfHasErrors: invalid grant");
								throw new InvalidGrantException(ex);
							}
						}
						throw ex;
					}, response.HttpResponse);
				}

				// A response that is not marked as an error still has its HTTP status checked
				// here.
				await HttpResponseValidator.EnsureSuccessAsync(response.HttpResponse);
			});
		}


		private readonly HttpClient _httpClient;
		private readonly string _address;
	}
}

/*
 * Obtains OAuth tokens from an identity server using the IdentityModel client extensions. Each
 * token method first loads the discovery document to find the token endpoint.
 * RegenerateRefreshTokenAsync then sends a password grant with the configured user name and
 * password. RetrieveAccessTokenGivenAsync instead exchanges the stored refresh token for a new
 * pair. After either succeeds, the new refresh token is written into the storage's CurrentSettings
 * and the access token is kept in the AccessToken property. Any error response is logged and
 * thrown as IdeaException.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.IdentityModel.Tokens.Jwt;
using PrideZa.Diagnostics;
using IdentityModel.Client;
using PrideZa.License.ApiContracts;
using System.Threading;

namespace PrideZa.License.Services
{
    /// <summary>
    /// Token operation service.
    /// </summary>
    /// <inheritdoc />
    public class TokenOperations : ITokenOperations
    {
        /// <summary>
        /// Shared HTTP client that sends the discovery, password-grant and refresh-grant requests;
        /// it is supplied by the caller, not created here.
        /// </summary>
        private readonly HttpClient client;

        /// <summary>
        /// Holds CurrentSettings, whose RefreshToken field is the persisted refresh token that both
        /// token methods overwrite after a successful request.
        /// </summary>
        private readonly IIdeaLicenseStatusStorage settingsStorage;

        /// <summary>
        /// One logger shared by every instance of this type.
        /// </summary>
        private static readonly IIdeaLogger log = IdeaDiagnostics.GetLogger(nameof(TokenOperations), LoggerCreationOptions.Default);

        /// <summary>
        /// AccessToken
        /// </summary>
        public AccessToken AccessToken { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenOperations"/> class.
        /// </summary>
        /// <param name="client">HttpClient</param>
        /// <param name="storage">IIdeaLicenseStatusStorage</param>
        public TokenOperations(HttpClient client, IIdeaLicenseStatusStorage storage)
        {
            this.client = client;
            this.settingsStorage = storage;
        }

        /// <summary>
        /// Return access token.
        /// </summary>
        /// <returns>AccessToken</returns>
        public AccessToken GetAccessToken()
        {
            // Returns whatever the last successful token request stored in the property; it stays
            // null until one of the async token methods succeeds or a caller sets it.
            return this.AccessToken;
        }

        /// <summary>
        /// Return refresh token.
        /// </summary>
        /// <returns>RefreshToken</returns>
        public RefreshToken GetRefreshToken()
        {
            // A null CurrentSettings yields null rather than a token; otherwise a new RefreshToken
            // wraps the stored string, which may itself be null or empty.
            return settingsStorage.CurrentSettings == null
                ? null
                : new RefreshToken() { Token = settingsStorage.CurrentSettings.RefreshToken };
        }

        /// <summary>
        /// Regenerate refresh token.
        /// </summary>
        /// <param name="cancellationToken">cancellationToken</param>
        /// <returns>New Refresh token</returns>
        public async Task<RefreshToken> RegenerateRefreshTokenAsync(CancellationToken cancellationToken)
        {
            // The token endpoint comes from the discovery document rather than being fixed here; a
            // discovery failure throws before any credentials are read.
            DiscoveryDocumentResponse response = await this.GetDiscoveryDocumentAsync(cancellationToken).ConfigureAwait(false);
                IIdeaLicenseConfigurationOptions config = IdeaLicenseConfiguration.Configuration.GetIdeaConfigurationsWithInit();

                PasswordTokenRequest request = new PasswordTokenRequest();
                request.Address = response.TokenEndpoint;
                request.ClientId = "your-client-id";

                // Resource owner password grant: the configured user name and password are sent
                // along with the client credentials.
                request.UserName = config.Username;
                request.Password = config.Password;
                request.Scope = "your-scopes";
                request.ClientSecret = "your-client-secret";
                log.Info($"Requesting new token from {request.Address}");

                TokenResponse tokenResponse = await this.client.RequestPasswordTokenAsync(request, cancellationToken).ConfigureAwait(false);
                // The log records the error and its description, but only the short error code
                // becomes the IdeaException message.
                if (tokenResponse.IsError)
                {
                    log.Error($"{nameof(RegenerateRefreshTokenAsync)} Error response from server '{request.Address}' Error: '{tokenResponse.Error}', Error description: '{tokenResponse.ErrorDescription}'");
                    throw new IdeaException(tokenResponse.Error);
                }

                RefreshToken refreshToken = new RefreshToken() { Token = tokenResponse.RefreshToken };
                AccessToken accessToken = new AccessToken() { Token = tokenResponse.AccessToken };

                log.Info("Refresh token and access token received.");
                log.Info("Storing the refresh token.");
                // The new refresh token replaces the stored one; the access token is kept in the
                // property only, not in storage.
                settingsStorage.CurrentSettings.RefreshToken = refreshToken.Token;
                log.Info("Refresh token stored successfully.");
                this.AccessToken = accessToken;

                return refreshToken;
        }

        /// <summary>
        /// Request a new access token with the refresh token from storage.
        /// </summary>
        /// <param name="cancellationToken">cancellationToken</param>
        /// <returns><see cref="TokenOperations.AccessToken"/>.</returns>
        public async Task<AccessToken> RetrieveAccessTokenGivenAsync(CancellationToken cancellationToken)
        {
            DiscoveryDocumentResponse response = await this.GetDiscoveryDocumentAsync(cancellationToken).ConfigureAwait(false);
                // Reads the refresh token straight from CurrentSettings, so storage must already
                // hold settings, for example after RegenerateRefreshTokenAsync has run.
                var refreshToken = new RefreshToken() { Token = this.settingsStorage.CurrentSettings.RefreshToken };

                var request = new RefreshTokenRequest();
                request.Address = response.TokenEndpoint;
                request.ClientId = "your-client-id";
                request.RefreshToken = refreshToken.Token;
                request.Scope = "your-scopes";

                log.Info($"Requesting new access token with refresh token from {request.Address}");

                var tokenResponse = await this.client.RequestRefreshTokenAsync(request, cancellationToken).ConfigureAwait(false);
                if (tokenResponse.IsError)
                {
                    log.Error($"Error response from server '{request.Address}' Error: '{tokenResponse.Error}', Error description: '{tokenResponse.ErrorDescription}'");
                    throw new IdeaException(tokenResponse.Error);
                }

                // The server's reply replaces the refresh token as well, so after this call
                // storage holds the token from this response, not the one just sent.
                refreshToken = new RefreshToken() { Token = tokenResponse.RefreshToken };
                var accessToken = new AccessToken() { Token = tokenResponse.AccessToken };

                log.Info("Refresh token and access token received.");
                log.Info("Storing the refresh token.");
                settingsStorage.CurrentSettings.RefreshToken = refreshToken.Token;
                log.Info("Refresh token stored successfully.");
                this.AccessToken = accessToken;

                // Returns the access token, whereas RegenerateRefreshTokenAsync returns the
                // refresh token from its response.
                return accessToken;
        }

        /// <summary>
        /// Fetches the discovery document from a fixed address on every token request; nothing is
        /// cached between calls.
        /// </summary>
        private async Task<DiscoveryDocumentResponse> GetDiscoveryDocumentAsync(CancellationToken cancellationToken)
        {
            string address = "https://device.example/preview";
            log.Trace($"{nameof(GetDiscoveryDocumentAsync)} called for '{address}'");
            var response = await client.GetDiscoveryDocumentAsync(address, cancellationToken).ConfigureAwait(false);
            // A failed fetch or an invalid document is logged and thrown as IdeaException carrying
            // the response's error text.
            if (response.IsError)
            {
                log.Error($"Error response from server '{address}': '{response.Error}'");
                throw new IdeaException(response.Error);
            }

            return response;
        }
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Services
{
    /// <summary>
    /// Provides operations for access tokens.
    /// </summary>
    public class AccessTokenService : IAccessTokenService
    {
        private readonly ITokenOperations _tokenService;
        private readonly IAccessTokenGenerator _accessTokenGenerator;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessTokenService"/> class.
        /// </summary>
        /// <param name="tokenService">
        /// The token service.
        /// </param>
        /// <param name="accessTokenGenerator">
        /// The access token generator.
        /// </param>
        public AccessTokenService(ITokenOperations tokenService, IAccessTokenGenerator accessTokenGenerator)
        {
            this._tokenService = tokenService;
            this._accessTokenGenerator = accessTokenGenerator;
        }

        /// <summary>
        /// Gets access token.
        /// </summary>
        /// <param name="cancellationToken">
        /// The cancellation Token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<AccessToken?> GetAccessTokenAsync(CancellationToken cancellationToken)
        {
            // The stored token is reused only when present and valid; otherwise a new one is
            // generated, which may also create a refresh token.
            var activeAccessToken = this._tokenService.GetActiveAccessToken();
            if (activeAccessToken is null
                || activeAccessToken.IsValid() == false)
            {

                // This result can still be null when the stored token is missing after generation.
                return await _accessTokenGenerator.GenerateNewAccessTokenAsync(cancellationToken);
            }

            return activeAccessToken;
        }

        /// <summary>
        /// Gets user account id from JWT access token.
        /// </summary>
        /// <param name="accessToken">
        /// The access token.
        /// </param>
        /// <returns>
        /// The user account id from  JWT access token
        /// </returns>
        public static string GetUserAccountId(string accessToken)
        {
            // ReadJwtToken only parses the token and does not check its signature or expiry;
            // malformed input throws instead of returning null.
            var tokenHandler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();
            return tokenHandler.ReadJwtToken(accessToken).Claims.GetUserAccountId();
        }
    }
}

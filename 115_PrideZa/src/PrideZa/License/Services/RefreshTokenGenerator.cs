/*
 * Builds a new token pair by asking the injected token operations for a refresh token and then an
 * access token, awaiting each in turn under one cancellation token and returning both as a tuple,
 * with trace logging at each step.
 */
using PrideZa.Common;
using PrideZa.License.Services.TokenManagerService;
using PrideZa.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

#nullable enable

namespace PrideZa.License.Services
{
    public class RefreshTokenGenerator : IRefreshTokenGenerator
    {
        private readonly ITokenOperations _tokenService;

        public RefreshTokenGenerator(ITokenOperations tokenService) 
        {
            _tokenService = tokenService;
        }

        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger(typeof(RefreshTokenGenerator).FullName);
        public async Task<(RefreshToken refreshToken, AccessToken accessToken)> RegenerateTokensAsync(CancellationToken cancellationToken)
        {
            logger.Trace("Regenerating tokens");

            // If this call throws or is cancelled, no access token is requested;
            // ConfigureAwait(false) avoids resuming on the caller's context.
            RefreshToken refreshToken = await _tokenService.GenerateRefreshTokenAsync(cancellationToken).ConfigureAwait(false);
            logger.Trace($"Generated refresh token: {refreshToken}");
            AccessToken accessToken = await _tokenService.AcquireAccessTokenAsync(cancellationToken).ConfigureAwait(false);
            logger.Trace($"Acquired access token: {accessToken}");

            return (refreshToken, accessToken);
        }
    }
}

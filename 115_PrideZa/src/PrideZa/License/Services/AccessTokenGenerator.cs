/*
 * Gets a usable access token by making sure a refresh token exists and then reading the active
 * access token from the token operations service. If no refresh token is stored, the refresh token
 * generator runs first. Either way, the access token is read through GetActiveAccessTokenAsync. If
 * that read throws, the error is logged, the generator runs again and the read is retried once. A
 * second failure reaches the caller. The public method throws an ArgumentException when the result
 * fails IsValid.
 */
using SyneLin.OpenModel.Licensing;
using PrideZa.Diagnostics;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Services
{
	public class AccessTokenGenerator : IAccessTokenGenerator
	{
		private readonly ITokenOperations _tokenService;
		private readonly IRefreshTokenGenerator _refreshTokenGenerator;

		public AccessTokenGenerator(ITokenOperations tokenService, IRefreshTokenGenerator refreshTokenGenerator)
		{
			this._tokenService = tokenService;
			this._refreshTokenGenerator = refreshTokenGenerator;
		}

		/// <summary>
		/// The logger name is a new GUID made once when the type initializes, so all instances
		/// share it.
		/// </summary>
		private static readonly IIdeaLogger log = IdeaDiagnostics.GetLogger(Guid.NewGuid().ToString(), LoggerCreationOptions.Default);

		public async Task<AccessToken?> GenerateNewAccessTokenAsync(CancellationToken cancellationToken)
		{
			log.LogInformation(nameof(this.GenerateNewAccessTokenAsync));
			var accessToken = await this.CreateAccessTokenWhenRefreshTokenNotFoundAsync(cancellationToken);

			log.LogInformation("accessToken received");
			if (!accessToken.IsValid())
			{
				throw new ArgumentException("accessToken");
			}

			return accessToken;
		}

		private async Task<AccessToken?> CreateAccessTokenWhenRefreshTokenNotFoundAsync(CancellationToken cancellationToken)
		{
			if (this._tokenService.GetRefreshToken() == null)
			{
				log.LogInformation(nameof(this.CreateAccessTokenWhenRefreshTokenNotFoundAsync));

				// The generated pair is not returned; only the refresh token's derived value is
				// logged, and the access token is read back from the service below.
				var (refreshToken, accessToken) = await this._refreshTokenGenerator.GenerateRefreshTokenAsync(cancellationToken);

				log.LogInformation($"refreshToken {refreshToken.AnonymizedValue}, accessToken received");
			}

			try
			{
				log.LogInformation(nameof(this._tokenService.GetActiveAccessTokenAsync));
				var existingToken = await this._tokenService.GetActiveAccessTokenAsync(cancellationToken);
				log.LogInformation($"{nameof(this._tokenService.GetActiveAccessTokenAsync)} {(existingToken is null ? "<null>" : "received")}");
				return existingToken;
			}
			catch (Exception ex)
			{
				log.LogError(nameof(this.CreateAccessTokenWhenRefreshTokenNotFoundAsync), ex);
				log.LogInformation($"{nameof(this._tokenService.GetActiveAccessTokenAsync)} <null>");
				var (refreshToken, accessToken) = await this._refreshTokenGenerator.GenerateRefreshTokenAsync(cancellationToken);
				log.LogInformation($"refreshToken {refreshToken.AnonymizedValue}, accessToken received");
				return await this._tokenService.GetActiveAccessTokenAsync(cancellationToken);
			}
		}
	}
}

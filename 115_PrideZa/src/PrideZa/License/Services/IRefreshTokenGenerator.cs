using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Services.DataModels;
using PrideZa.License.Services.Exceptions;

namespace PrideZa.License.Services
{
	/// <summary>
	/// Returns both tokens together, so the new refresh token must be stored with the access token
	/// it came with.
	/// </summary>
	public interface IRefreshTokenGenerator
	{
		/// <summary>
		/// Regenerates tokens using refresh token.
		/// </summary>
		/// <exception cref="AccountDisabledException"></exception>
		/// <exception cref="AccessDeniedException"></exception>
		/// <exception cref="UserLoggedOutException"></exception>
		/// <exception cref="WrongSavedUserNameException"></exception>
		/// <exception cref="NotSignedInException"></exception>
		/// <exception cref="TokenException"></exception>
		/// <exception cref="IdeaServiceUnreachableException"></exception>
		Task<(RefreshToken refreshToken, AccessToken accessToken)> RegenerateTokensAsync(CancellationToken cancellationToken);
	}
}

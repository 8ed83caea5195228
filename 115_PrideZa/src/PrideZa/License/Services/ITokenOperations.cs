using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Services.DataModels;
using PrideZa.License.Services.Exceptions;

namespace PrideZa.License.Services
{
	/// <summary>
	/// GetAccessToken and GetRefreshToken are synchronous and throw ArgumentNullException rather
	/// than contacting a service; RegenerateRefreshTokenAsync goes to the service and can fail on
	/// account, sign-in or network state. RetrieveAccessTokenGivenAsync mixes both, so it can raise
	/// either kind.
	/// </summary>
	public interface ITokenOperations
	{

		/// <summary>
		/// Gets access token.
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		AccessToken GetAccessToken();

		/// <summary>
		/// Gets refresh token.
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		RefreshToken GetRefreshToken();

		/// <summary>
		/// Regenerates refresh token.
		/// </summary>
		/// <exception cref="AccountDisabledException"></exception>
		/// <exception cref="AccessDeniedException"></exception>
		/// <exception cref="UserLoggedOutException"></exception>
		/// <exception cref="WrongSavedUserNameException"></exception>
		/// <exception cref="NotSignedInException"></exception>
		/// <exception cref="TokenException"></exception>
		/// <exception cref="IdeaServiceUnreachableException"></exception>
		Task<RefreshToken> RegenerateRefreshTokenAsync(CancellationToken cancellationToken);

		/// <summary>
		/// Retrieves refresh token and regenerates it, if necessary. 
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="AccountDisabledException"></exception>
		/// <exception cref="AccessDeniedException"></exception>
		/// <exception cref="UserLoggedOutException"></exception>
		/// <exception cref="WrongSavedUserNameException"></exception>
		/// <exception cref="NotSignedInException"></exception>
		/// <exception cref="TokenException"></exception>
		/// <exception cref="IdeaServiceUnreachableException"></exception>
		Task<AccessToken> RetrieveAccessTokenGivenAsync(CancellationToken cancellationToken);
	}
}

using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// Service is intended to work with web api authentication endpoint for authenticating user.
	/// SignOut actions are not resistant against lost network connection.
	/// </summary>
	public interface IAuthenticationWebServiceClient
	{
		/// <summary>
		/// Authenticates user and validates obtained access token.
		/// </summary>
		/// <param name="username">User name</param>
		/// <param name="password">Password</param>
		/// <param name="cancellationToken">Passed to web request</param>
		Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInAsync(string username, string password, CancellationToken cancellationToken);

		/// <summary>
		/// Informs the authentication web service that user signs out.
		/// On successful sign out, refresh token is no more valid.
		/// </summary>
		/// <param name="refreshToken">Refresh token to be revoked.</param>
		/// <param name="cancellationToken">Passed to web request</param>
		Task SignOutAsync(RefreshToken refreshToken, CancellationToken cancellationToken);

		/// <summary>
		/// Validates refresh token and issues new refresh and access token.
		/// </summary>
		/// <param name="refreshToken">RefreshToken</param>
		/// <param name="cancellationToken">Passed to web request</param>
		Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RenewTokensAsync(RefreshToken refreshToken, CancellationToken cancellationToken);
	}
}

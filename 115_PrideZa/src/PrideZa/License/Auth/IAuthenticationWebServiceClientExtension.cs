using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// The authentication web service under the names that 115's authentication manager calls it by.
	/// </summary>
	public static class IAuthenticationWebServiceClientExtension
	{
		/// <summary>
		/// Signs in and gets the user's tokens (<see cref="IAuthenticationWebServiceClient.SignInAsync"/>).
		/// </summary>
		public static Task<(RefreshToken RefreshToken, AccessToken AccessToken)> GetTokensAsync(this IAuthenticationWebServiceClient client, string username, string password, CancellationToken cancellationToken)
		{
			return client.SignInAsync(username, password, cancellationToken);
		}

		/// <summary>
		/// Revokes the refresh token on the server (<see cref="IAuthenticationWebServiceClient.SignOutAsync"/>).
		/// </summary>
		public static Task RevokeTokenAsync(this IAuthenticationWebServiceClient client, RefreshToken refreshToken, CancellationToken cancellationToken)
		{
			return client.SignOutAsync(refreshToken, cancellationToken);
		}

		/// <summary>
		/// Gets new tokens for the refresh token (<see cref="IAuthenticationWebServiceClient.RenewTokensAsync"/>).
		/// </summary>
		public static Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RefreshAccessTokenAsync(this IAuthenticationWebServiceClient client, RefreshToken refreshToken, CancellationToken cancellationToken)
		{
			return client.RenewTokensAsync(refreshToken, cancellationToken);
		}
	}
}

using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// The access token provider under the name that 115's authentication manager calls it by
	/// after sign-out.
	/// </summary>
	public static class IAccessTokenProviderExtension
	{
		/// <summary>
		/// Drops the cached access token, so that the next request gets a new one for the user now
		/// stored (<see cref="IAccessTokenProvider.ClearCachedAccessTokenAsync"/>).
		/// </summary>
		public static Task RefreshAccessToken(this IAccessTokenProvider accessTokenProvider, CancellationToken cancellationToken)
		{
			return accessTokenProvider.ClearCachedAccessTokenAsync(cancellationToken);
		}

		/// <summary>
		/// A new access token from the identity server (<see cref="IAccessTokenProvider.RegenerateAccessTokenAsync"/>).
		/// </summary>
		public static Task<AccessToken> GetAccessTokenFromIdentityServerAsync(this IAccessTokenProvider accessTokenProvider, CancellationToken cancellationToken)
		{
			return accessTokenProvider.RegenerateAccessTokenAsync(cancellationToken);
		}
	}
}

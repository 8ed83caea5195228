using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// Interface
	/// </summary>
	public interface IAccessTokenProvider
	{
		/// <summary>
		/// Get access token using current refresh token
		/// </summary>
		/// <param name="cancellationToken">used for cancelling </param>
		/// <returns>Access token</returns>
		Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken);

		/// <summary>
		/// Use actual (still valid) refresh token and get new access token
		/// </summary>
		/// <param name="cancellationToken">used for cancelling </param>
		/// <returns>Access token</returns>
		Task<AccessToken> RegenerateAccessTokenAsync(CancellationToken cancellationToken);

		/// <summary>
		/// Clears cached access token
		/// </summary>
		/// <param name="cancellationToken">used for cancelling </param>
		Task ClearCachedAccessTokenAsync(CancellationToken cancellationToken);
	}
}

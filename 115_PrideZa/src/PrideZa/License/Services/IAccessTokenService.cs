using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Services.DataModels;
using PrideZa.License.Services.Exceptions;

namespace PrideZa.License.Services
{
	/// <summary>
	/// Can fail on session and account state as well as token errors, so callers should expect any
	/// of the listed exceptions.
	/// </summary>
	public interface IAccessTokenService
	{
		/// <summary>
		/// Gets access token.
		/// </summary>
		/// <exception cref="BrokenUserSessionException"></exception>
		/// <exception cref="NotSignedInException"></exception>
		/// <exception cref="AccountDisabledException"></exception>
		/// <exception cref="IdeaServiceUnreachableException"></exception>
		/// <exception cref="AccessDeniedException"></exception>
		/// <exception cref="NoAccessTokenAvailableException"></exception>
		/// <exception cref="TokenException"></exception>
		Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken);
	}
}

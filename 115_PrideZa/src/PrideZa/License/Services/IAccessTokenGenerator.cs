using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Services.DataModels;
using PrideZa.License.Services.Exceptions;

namespace PrideZa.License.Services
{
	/// <summary>
	/// Needs a stored refresh token; failures surface as the listed exceptions rather than null
	/// results.
	/// </summary>
	public interface IAccessTokenGenerator
	{
		/// <summary>
		/// Generates new access token using refresh token.
		/// </summary>
		/// <exception cref="AccessDeniedException"></exception>
		/// <exception cref="NoAccessTokenAvailableException"></exception>
		/// <exception cref="TokenException"></exception>
		/// <exception cref="IdeaServiceUnreachableException"></exception>
		Task<AccessToken> GenerateNewAccessTokenAsync(CancellationToken cancellationToken);
	}
}

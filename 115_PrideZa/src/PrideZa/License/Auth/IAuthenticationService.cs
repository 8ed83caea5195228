using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// Authentication with PrideZa api authentication service
	/// </summary>
	public interface IAuthenticationService
	{
		/// <summary>
		/// Signs user in. Works in embedded and standalone mode
		/// </summary>
		/// <param name="userName">email</param>
		/// <param name="password">password</param>
		/// <param name="rememberUserName">Whether to remember username in secured windows credential storage</param>
		/// <param name="rememberPassword">Whether to remember password in secured windows credential storage</param>
		/// <param name="signInMode">Determines whether the operation is running in standalone or embedded mode</param>
		/// <param name="cancellationToken">Passes cancellation token.</param>
		Task SignInAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

		/// <summary>
		/// Signs user out, does not reserve a license
		/// </summary>
		/// <param name="cancellationToken">Cancells the task when canceled</param>
		Task SignOutAsync(CancellationToken cancellationToken);
	}
}

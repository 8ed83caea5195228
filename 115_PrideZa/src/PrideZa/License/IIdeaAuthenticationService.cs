/*
 * Signs a user in with credentials, remember flags and proxy settings, or signs out.
 */
namespace PrideZa.License
{
	public interface IIdeaAuthenticationService
	{
		void SignIn(string userName, string password, bool rememberUserName, bool rememberPassword, string proxyHostName, int proxyPort, string proxyUserName, string proxyPassword);
		void SignOut();
	}
}

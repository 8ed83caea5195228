/*
 * Groups the sign-in form's values: credentials, proxy settings, sign-in flags and module flags.
 */
namespace PrideZa.License
{
	public class AuthenticationForm
	{
		public UserCredentials UserCredentials { get; set; }

		public ProxySettings ProxySettings { get; set; }

		public bool RememberMe { get; set; }

		public bool KeepUserSignedIn { get; set; }

		public bool SignedIn { get; set; }

		public Modules Modules { get; set; }
	}
}

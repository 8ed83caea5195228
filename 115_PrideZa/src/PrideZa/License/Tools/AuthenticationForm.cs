/*
 * Groups what a sign-in needs: user credentials, proxy settings, the remember and stay-signed-in
 * choices, a signed-in flag and the module selection.
 */
namespace PrideZa.License.Tools
{
	public class AuthenticationForm
	{
        public AuthenticationForm() { }
        public UserCredentials UserCredentials { get; set; }
		public ProxySettings ProxySettings { get; set; }
        public bool RememberMe { get; set; }
        public bool KeepUserSignedIn { get; set; }
        public bool SignedIn { get; set; }
        public Modules Modules { get; set; }  
        
	}
}

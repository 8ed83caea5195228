/*
 * Holds a user name and password, both plain strings that are null until set.
 */
namespace PrideZa.License.Tools
{
	public class UserCredentials
	{
        public UserCredentials() { }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}

/*
 * Holds a user name and password as plain strings.
 */
namespace PrideZa.License
{
public class UserCredentials
{
	public string UserName { get; set; }

	public string Password { get; set; }

	}
}

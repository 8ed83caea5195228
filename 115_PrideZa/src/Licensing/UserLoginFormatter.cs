using PrideZa.License.Auth;

namespace Licensing
{
	/// <summary>
	/// Reads the signed-in user's UserId: the user's login, hashed (UserId).
	/// </summary>
	internal static class UserLoginFormatter
	{
		internal static string Execute(AuthenticatedUserInformation information)
		{
			return information.UserId;
		}
	}
}

using PrideZa.License.Auth;

namespace Licensing
{
	/// <summary>
	/// Reads the signed-in user's Email: the user's e-mail.
	/// </summary>
	internal static class AccessTokenText
	{
		internal static string Execute(AuthenticatedUserInformation information)
		{
			return information.Email;
		}
	}
}

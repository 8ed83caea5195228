using PrideZa.License.Auth;

namespace Licensing
{
	/// <summary>
	/// Reads the signed-in user's UserAccountId: the user's account id.
	/// </summary>
	internal static class Holder078
	{
		internal static string Execute(AuthenticatedUserInformation information)
		{
			return information.UserAccountId;
		}
	}
}

using PrideZa.License.Auth;

namespace Licensing
{
	/// <summary>
	/// Reads the signed-in user's LicenseId: the id of the user's licence.
	/// </summary>
	internal static class SharedHolder60
	{
		internal static string Execute(AuthenticatedUserInformation information)
		{
			return information.LicenseId;
		}
	}
}

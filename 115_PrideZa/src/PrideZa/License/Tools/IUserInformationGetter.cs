/*
 * Returns the current user's SID as a string.
 */
namespace PrideZa.License.Tools
{
	public interface IUserInformationGetter
	{
		string GetCurrentUserSid();
	}
}

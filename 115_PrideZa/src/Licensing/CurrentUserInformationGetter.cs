/*
 * Supplies the current user's SID as a string, read from UserInformation.Current.
 */
using PrideZa.Diagnostics.Internal;
using PrideZa.License.Tools;

namespace Licensing
{
    internal class CurrentUserInformationGetter : IUserInformationGetter
    {
        public string GetCurrentUserSid() => UserInformation.Current.Sid().ToString();
    }
}

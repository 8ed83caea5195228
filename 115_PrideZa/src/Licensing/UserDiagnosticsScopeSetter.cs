/*
 * Sets four global diagnostics scope tags, each from a value derived from the authenticated user,
 * or null for every tag when there is no user.
 */
namespace Licensing
{
    using PrideZa.Diagnostics;
    using PrideZa.License.Auth;

    /// <summary>
    /// Provides functionality to update global tags logged into a scope.
    /// </summary>
    internal class UserDiagnosticsScopeSetter : IDiagnosticsScopeSetter
    {
        /// <summary>
        /// A null argument is allowed: each tag then receives null and none of the formatters runs.
        /// </summary>
        public void SetGlobalIdeaDiagnosticsScopeTags(AuthenticatedUserInformation authenticatedUserInformation)
        {
            SingletonHolder099.Invoke(Constants.IdeaUserLoginSentryTagName, authenticatedUserInformation != null ? UserLoginFormatter.Execute(authenticatedUserInformation) : null);
            // The other three tag names come from resource strings, and each value has its own
            // formatter.
            SingletonHolder099.Invoke(ResourceStrings.GetString(15359), authenticatedUserInformation != null ? Holder078.Execute(authenticatedUserInformation) : null);
            SingletonHolder099.Invoke(ResourceStrings.GetString(15384), authenticatedUserInformation != null ? SharedHolder60.Execute(authenticatedUserInformation) : null);
            SingletonHolder099.Invoke(ResourceStrings.GetString(15415), authenticatedUserInformation != null ? AccessTokenText.Execute(authenticatedUserInformation) : null);
        }
    }
}

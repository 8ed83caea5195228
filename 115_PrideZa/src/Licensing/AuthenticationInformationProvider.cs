/*
 * Reads the stored authenticated-user status and turns it into the user information that callers
 * see, returning that information only when the stored status also carries a JWT. Each read also
 * passes the stored information, or null when nothing is stored, to the diagnostics scope setter
 * and logs token details through the base class. The property and the method share this one path,
 * so every access repeats these side effects.
 */
#nullable enable

using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Tools;

namespace Licensing
{
    internal class AuthenticationInformationProvider :
        TokenLoggingBase,
        IAuthenticationInformationProvider
    {
        private readonly IAuthenticationStorage _storage;

        private readonly IDiagnosticsScopeSetter _diagnosticsScopeSetter;

        public AuthenticationInformationProvider(
            IAuthenticationStorage storage,
            IDiagnosticsScopeSetter diagnosticsScopeSetter,
            IDataCarrier dataCarrier) : base(dataCarrier)
        {
            _storage = storage;
            _diagnosticsScopeSetter = diagnosticsScopeSetter;
        }

        private static readonly IIdeaLogger _logger =
            IdeaLogFactory.CreateIdeaLogger(typeof(AuthenticationInformationProvider).FullName, LoggerCreationOptions.None);

        /// <summary>
        /// The result is not cached: each read of the property calls storage again and repeats the
        /// diagnostics update and the logging.
        /// </summary>
        public AuthenticatedUserInformation? AuthenticatedUserInformation => GetAuthenticatedUserInformation();

        public AuthenticatedUserInformation? GetAuthenticatedUserInformation()
        {
            _logger.Trace("Getting authenticated user information...");

            AuthenticatedUserStatus? authenticatedUserStatus = _storage.GetAuthenticatedUserStatus();
            if (authenticatedUserStatus != null)
            {
                // The diagnostics scope is set from the stored information even when the token is
                // missing and null is returned below.
                _diagnosticsScopeSetter.UpdateCurrentDiagnosticScope(authenticatedUserStatus.Information);

                LogTokenDetails(
                    authenticatedUserStatus.Information != null ? authenticatedUserStatus.Information.Login : null,
                    authenticatedUserStatus.SingleACloudLogin);

                // A stored status without a token counts as no signed-in user, so information is
                // returned only when the JWT is present.
                if (authenticatedUserStatus.Jwt != null)
                {
                    _logger.Trace(
                        "Authenticated user exists. Login = " + authenticatedUserStatus.Information.Login +
                        ", Company = " + authenticatedUserStatus.Information.CompanyId +
                        ". Returning authenticated user information.");

                    return authenticatedUserStatus.Information;
                }

                _logger.Trace(
                    "Authenticated user exists. Login = " + authenticatedUserStatus.Information.Login +
                    ", Company = " + authenticatedUserStatus.Information.CompanyId +
                    ". Token is null. Returning null user information.");

                return null;
            }
            else
            {
                _logger.Trace("No authenticated user. Returning null user information.");
                // Passing null here matches the other branch, so the scope setter is called on
                // every read, even when no user is stored.
                _diagnosticsScopeSetter.UpdateCurrentDiagnosticScope(null);

                return null;
            }
        }
    }
}

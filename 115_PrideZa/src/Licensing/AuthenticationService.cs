/*
 * Exposes sign-in and sign-out on top of AuthenticationManager, passing every dependency to the
 * base constructor and keeping its own references to the configuration storage and the
 * cross-process communication. The inherited SignInAsync2 does the sign-in work. The chosen
 * operation mode decides whether that call runs inside a cross-process operation or directly in
 * this process. Sign-out simply forwards to the inherited SignOutAsync2.
 */
#nullable enable

using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing
{
    internal class AuthenticationService :
        AuthenticationManager,
        IAuthenticationService
    {
        private readonly IConfigurationStorage _configurationStorage;

        private readonly ICrossProcessCommunication _crossProcessCommunication;

        public AuthenticationService(
            IAuthenticationWebServiceClient authenticationWebServiceClient,
            IConfigurationStorage configurationStorage,
            IAuthenticationStorage storage,
            ICrossProcessCommunication crossProcessCommunication,
            IDiagnosticsScopeSetter diagnosticsScopeSetter,
            ILicenseAppRunner licenseAppRunner,
            IDataCarrier dataCarrier,
            IAccessTokenProvider accessTokenProvider,
            IFeatureHolder featureHolder) :
            base(
                authenticationWebServiceClient,
                configurationStorage,
                storage,
                crossProcessCommunication,
                diagnosticsScopeSetter,
                licenseAppRunner,
                dataCarrier,
                accessTokenProvider,
                featureHolder)
        {
            _logger.Debug("Creating authentication service.");
            _configurationStorage = configurationStorage;
            _crossProcessCommunication = crossProcessCommunication;
        }

        private static readonly IIdeaLogger _logger =
            IdeaLogFactory.CreateIdeaLogger(typeof(AuthenticationService).FullName, LoggerCreationOptions.None);

        public async Task SignInAsync(
            string userName,
            string password,
            bool rememberUserName,
            bool rememberPassword,
            EmbeddedOperationMode signInMode,
            CancellationToken cancellationToken)
        {
            // This local function wraps the inherited sign-in with the captured arguments, so it
            // can be handed as a delegate to the cross-process operation.
            async Task ExecuteSignInAsync()
            {
                await SignInAsync2(userName, password, rememberUserName, rememberPassword, cancellationToken);
            }

            if (signInMode == EmbeddedOperationMode.StandaloneMode)
            {
                // Standalone mode runs the sign-in through the cross-process channel, with
                // keepLockForOperation set to true for this operation.
                await _crossProcessCommunication.InvokeCrossProcessOperationAsync(ExecuteSignInAsync, keepLockForOperation: true);
            }
            else if (signInMode == EmbeddedOperationMode.EmbeddedMode)
            {
                // Embedded mode calls the base sign-in directly, without the cross-process
                // wrapper. A mode value that matches neither branch lets the method complete
                // without signing in.
                await SignInAsync2(userName, password, rememberUserName, rememberPassword, cancellationToken);
            }
        }

        public async Task SignOutAsync(CancellationToken cancellationToken)
        {
            // Sign-out has no mode choice and does not go through the cross-process channel at
            // this level.
            await SignOutAsync2(cancellationToken);
        }
    }
}

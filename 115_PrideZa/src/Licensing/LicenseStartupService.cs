using PrideZa.License.Tools;
using PrideZa.License.Auth;
using PrideZa.Diagnostics;
using System;
using System.Threading.Tasks;
using System.Threading;
namespace Licensing
{
    /// <summary>
    /// Periodically listens to the cross process communication and refreshes tokens when another process sends data.
    /// </summary>
    internal class LicenseStartupService : AuthenticationManager, IDisposable
    {
        /// <summary>
        /// One static logger is shared by every instance of this service.
        /// </summary>
        private static readonly IIdeaLogger _log = LoggerFactory.GetDefault("License.Startup", LoggerCreationOptions.CreateSelfLogger);

        private bool _isDisposed;
        private PeriodicTaskRunner? _periodicTaskRunner;

        private readonly ICrossProcessCommunication crossProcessCommunication;

        private readonly TimeSpan _showMessageBoxTimeout = TimeSpan.FromMinutes(4);

        /// <summary>
        /// Default ctor of <see cref="LicenseStartupService"/>.
        /// </summary>
        /// <param name="webServiceClient">The web service client</param>
        /// <param name="configurationStorage">The configuration storage</param>
        /// <param name="cacheStorage">The cache storage</param>
        /// <param name="crossProcessCommunication">The cross process communication service</param>
        /// <param name="diagnosticsScopeSetter">The diagnostics scope service</param>
        /// <param name="licenseAppRunner">The license app runner</param>
        /// <param name="ide">The IDE</param>
        public LicenseStartupService(IAuthenticationWebServiceClient webServiceClient, IConfigurationStorage configurationStorage, IAuthenticationStorage? cacheStorage, ICrossProcessCommunication crossProcessCommunication, IDiagnosticsScopeSetter diagnosticsScopeSetter, ILicenseAppRunner licenseAppRunner, IDataCarrier ide)
            : base(webServiceClient, configurationStorage, cacheStorage, crossProcessCommunication, diagnosticsScopeSetter, licenseAppRunner, ide, accessTokenProvider: null, featureHolder: null)
        {
            _log.LogDebug("DeviceFlowTokenClient is ready.");

            // The runner is built with the four-minute timeout and RefreshLoopAsync as its task,
            // and Dispose5 releases it.
            _periodicTaskRunner = new PeriodicTaskRunner(_showMessageBoxTimeout, RefreshLoopAsync);
            this.crossProcessCommunication = crossProcessCommunication;
        }

        /// <summary>
        /// Waits for data from other processes and refreshes the tokens when some data arrived.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token</param>
        protected async Task RefreshLoopAsync(CancellationToken cancellationToken)
        {
            var hasData = false;

            await crossProcessCommunication.ExtendMessageBodyAndGetResponseAsync(async data =>
            {
                hasData = data.HasData;

                // Tokens are refreshed only when the signal carries data; an empty signal ends the
                // callback without touching them.
                if (hasData)
                {
                    _log.LogInformation("Refreshing tokens.");

                    // The loop's token is passed on so that stopping the runner can also cancel a
                    // refresh already in progress.
                    await RefreshTokensAsync(cancellationToken);

                    _log.LogInformation("Tokens were refreshed.");
                }
            }, true);
        }

        /// <summary>
        /// Releases the periodic runner.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/></param>
        protected virtual void Dispose5(bool disposing)
        {
            _log.LogDebug("Dispose(disposing = {0}) invoked.");

            // The flag makes repeated calls harmless: after the first call, only the log lines
            // run.
            if (!_isDisposed)
            {
                // The runner is managed state, so it is released only on the disposing path;
                // nulling it keeps it from being released twice.
                if (disposing && _periodicTaskRunner != null)
                {
                    _periodicTaskRunner.Dispose();
                    _periodicTaskRunner = null;
                }

                _isDisposed = true;
            }

            _log.LogDebug("Dispose(disposing = {0}) finished.");
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose5(disposing: true);
            // Nothing is left for a finalizer once the runner is released, so finalization is
            // skipped for this instance.
            GC.SuppressFinalize(this);
        }
    }
}

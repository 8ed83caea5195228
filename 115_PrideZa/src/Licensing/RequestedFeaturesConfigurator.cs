/*
 * Builds the list of application features a user can switch on or off, and saves those choices.
 * Features come from a cache keyed by the hardware id, or from the Web when an update is forced.
 * They are filtered to plain and license-edition features and paired with the enabled flag from a
 * configuration object. Saving goes through a cross-process change request. While other apps are
 * reported running, the caller is asked to close them. Only once none remain do embedded mode, the
 * caller's edit callback and the write-back to the configuration run, all inside the configuration
 * storage callback.
 */
namespace Licensing;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

/// <summary>
/// Provides a functionality for getting available application features from the Web (loaded from the seat configuration) and configuring the requested application features.
/// </summary>
internal class RequestedFeaturesConfigurator : SeatLicenseClient, IRequestedFeaturesConfigurator
{
    /// <summary>
    /// Source of the raw feature list; it is queried with the hardware id and the force flag, so
    /// the same machine gets its cached list unless an update is forced.
    /// </summary>
    private readonly IAvailableFeaturesCache availableFeaturesCache;
    private readonly IConfigurationStorage configurationStorage;
    private readonly ICrossProcessCommunication crossProcessCommunication;
    private readonly IHardwareIdGetter hardwareIdGetter;
    private IIdeaLogger logger = LoggerProvider.Logger(typeof(RequestedFeaturesConfigurator));
    private Dictionary<FeatureId, IRequestedFeature> requestedFeatures = new Dictionary<FeatureId, IRequestedFeature>();

    /// <summary>
    /// Construcor.
    /// </summary>
    /// <param name="accountWebClient">The account web client.</param>
    /// <param name="availableFeaturesCache">The available features cache.</param>
    /// <param name="seatStorage">The seat storage.</param>
    /// <param name="jwsSignatureChecker">The JWS signature checker.</param>
    public RequestedFeaturesConfigurator(IAccountApiWebServiceClient accountWebClient, IAvailableFeaturesCache availableFeaturesCache, ISeatStorage seatStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication crossProcessCommunication, IJwtSignatureChecker jwsSignatureChecker, IConfigurationStorage configurationStorage, IAuthenticationInformationProvider informationProvider, ITimeProvider timeProvider, IDataCarrier dataCarrier)
        : base(accountWebClient, seatStorage, hardwareIdGetter, crossProcessCommunication, jwsSignatureChecker, informationProvider, timeProvider, dataCarrier)
    {
        logger.LogDebug("Constructor");
        this.availableFeaturesCache = availableFeaturesCache;
        this.configurationStorage = configurationStorage;
        this.crossProcessCommunication = crossProcessCommunication;
        this.hardwareIdGetter = hardwareIdGetter;
    }

    /// <summary>
    /// Gets the available application features from the Web.
    /// </summary>
    /// <param name="forceUpdateFromWeb">Specify if the features has to be updated from the Web.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>Configured features.</returns>
    public async Task<Dictionary<FeatureId, IRequestedFeature>> GetAvailableFeaturesAsync(bool forceUpdateFromWeb, CancellationToken cancellationToken)
    {
        // Same result as GetFeaturesFromOptionsAsync, but with the enabled flags taken from the
        // currently stored configuration rather than from a caller-supplied one.
        IConfigurationOptionsV2 configurationOptions = configurationStorage.GetConfiguration();
        return await GetFeaturesFromOptionsAsync(configurationOptions, forceUpdateFromWeb, cancellationToken);
    }

    public async Task<Dictionary<FeatureId, IRequestedFeature>> GetFeaturesFromOptionsAsync(IConfigurationOptionsV2 conf, bool forceUpdateFromWeb, CancellationToken cancellationToken)
    {
        logger.LogDebug("Getting available features");
        // The hardware id is fetched on every call and passed to the cache, so the lookup is
        // always tied to this machine.
        var hardwareId = await hardwareIdGetter.GetAsync();
        var configuredFeatures = await availableFeaturesCache.GetFeaturesFromCacheOrWebAsync(hardwareId, forceUpdateFromWeb, cancellationToken);
        logger.LogInformation(string.Format("Available feature ids ({0}): {1}", configuredFeatures.Count, string.Join(" or ", configuredFeatures.Select(p => p.Id))));
        // Only features whose type is the default value or LicenseEdition are kept; for example A
        // (default), B (LicenseEdition) and C (any other type) yield a dictionary with A and B
        // only. Each feature's state comes from conf.IsFeatureEnabled. ToDictionary throws if two
        // kept features share an Id.
        var result = configuredFeatures.Where(p => p.Type == default(FeatureType) || p.Type == FeatureType.LicenseEdition).Select<IFeature, IRequestedFeature>(f => new RequestedFeature(f, true, conf.IsFeatureEnabled(f.Id))).ToDictionary(p => p.Id);
        logger.LogInformation(string.Format("Requested feature ids ({0}): {1}", result.Count, string.Join(" or ", result.Select(p => p.Key))));
        return result;
    }

    /// <summary>
    /// Gets save feature configuration feature.
    /// </summary>
    /// <param name="closeRunningAppsFunc"> Func to request closing of running apps.</param>
    /// <param name="configureFeaturesFunc">Func save modified feature configuration.</param>
    /// <param name="embeddedOperationMode">Embedded operation mode.</param>
    /// <returns>Task.</returns>
    public async Task ConfigureRequestedFeaturesAsync(
        Func<IList<string>, Task<bool>> closeRunningAppsFunc,
        Func<Dictionary<FeatureId, IRequestedFeature>, Task> configureFeaturesFunc,
        EmbeddedOperationMode embeddedOperationMode,
        bool forceUpdateFromWeb)
    {
        logger.LogDebug("Start ConfigureRequestedFeatures");

        var appsClosed = false;
        // The loop ends only when the callback finds no running apps and saves, or when the close
        // request returns false.
        while (!appsClosed)
        {
            IList<string> runningApps = null;
            int appCount = 0;

            // The callback's body runs inside the cross-process request; the last argument is true
            // only in standalone mode.
            await crossProcessCommunication.IfRequestChangeAsync(
                async (data) =>
                {
                    (runningApps, appCount) = data.GetRunningApps();
                    // Saving happens only with an empty running-app list; otherwise the list is
                    // left in runningApps for the prompt below.
                    if (runningApps.Count == 0)
                    {
                        logger.LogDebug("No running apps, saving the feature configuration");
                        await configurationStorage.GetConfigurationAndInvokeFuncAsync(async (configOption) =>
                        {
                            logger.LogDebug("ConfigureFeatures");
                            // Embedded mode is run before the features are rebuilt, inside the
                            // same configuration callback.
                            await RunEmbeddedModeAsync(CancellationToken.None, embeddedOperationMode);
                            // Rebuilt from the configOption handed in by the storage, so the flags
                            // reflect the very configuration object that is about to be written.
                            var requestedFeatures = await GetFeaturesFromOptionsAsync(configOption, forceUpdateFromWeb, CancellationToken.None);
                            // The caller's function may change each feature's Active value; those
                            // values, not the original flags, are written back below.
                            await configureFeaturesFunc(requestedFeatures);

                            foreach (var item in requestedFeatures)
                            {
                                // Every returned feature is written, so features filtered out by
                                // GetFeaturesFromOptionsAsync are left untouched in the
                                // configuration.
                                configOption.SetFeature(item.Key, item.Value.Active);
                            }
                        });
                        logger.LogInformation("Feature configuration saved");
                        appsClosed = true;
                    }

                    await Task.CompletedTask;
                },
                embeddedOperationMode == EmbeddedOperationMode.StandaloneMode);
            // runningApps stays null if the callback did not run, in which case no prompt is shown
            // and the loop tries again.
            if (runningApps != null && runningApps.Count > 0)
            {
                logger.LogDebug(string.Format("Requesting an application to release remaining applications: {0}", runningApps.Count));
                // A false result ends the loop without saving; a true result repeats the request
                // so the running apps are checked again.
                if (!await closeRunningAppsFunc(runningApps))
                {
                    logger.LogDebug("Canceled by the user");
                    appsClosed = true;
                }
            }
        }
    }
}

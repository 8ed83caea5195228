using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing
{
    /// <summary>
    /// In this implementation we assume WsClient is singleton and this class can handle caching for it
    /// </summary>
    class AvailableFeaturesCache : IAvailableFeaturesCache
    {
        readonly IFeatureHolder _licenseCache;
        readonly IAccountApiWebServiceClient _webservice;
        private static readonly IIdeaLogger _logger = LoggerFactory.GetLogger(LoggerCategoryNames.License, 
            typeof(AvailableFeaturesCache).FullName);

        /// <summary>
        /// Both dependencies are stored as given, without any null check. A null argument only
        /// fails when a method first uses it.
        /// </summary>
        public AvailableFeaturesCache(IFeatureHolder licenseCache, IAccountApiWebServiceClient webservice)
        {
            _licenseCache = licenseCache;
            _webservice = webservice;            
        }

        /// <summary>
        /// Get available features from the cache. If the cache holds none, they are requested from the web service
        /// </summary>
        public async Task<List<IFeature>> GetAvailableFeaturesCachedAsync(string hardwareId, CancellationToken cancellationToken)
        { 
            _logger.Debug("GetAvailableFeaturesCachedAsync");
            // The cache only counts as empty when it returns null. An empty list is returned as it
            // is, and it does not trigger a web call.
            List<IFeature> features = _licenseCache.GetFeatures();
            if (features == null)
            {
                // Two calls made at the same time while the cache is empty can each start their
                // own web request. The result that is stored last wins.
                return await GetAvailableFeaturesOnlineAsync(hardwareId, cancellationToken).ConfigureAwait(false);
            }
            else
            {
                return features;
            }
        }

        public async Task<List<IFeature>> GetAvailableFeaturesOnlineAsync(string hardwareId, CancellationToken cancellationToken)
        {
            _logger.Debug("GetAvailableFeaturesOnlineAsync");
            // ConfigureAwait(false) lets the work after this await run without going back to the
            // caller's synchronization context.
            List<IFeature> features = await _webservice.GetAvailableFeaturesAsync(hardwareId, cancellationToken).ConfigureAwait(false);
            // The web result is stored before it is returned, so later cached reads can use it
            // without another call. If the request throws, this line is skipped and the cache
            // keeps its old value.
            _licenseCache.SetFeatures(features);
            return features;

        }

        /// <summary>
        /// Get available features from the web service. If the request fails, it will throw an exception
        /// </summary>
        /// <param name="forceUpdateFromWeb">If yes than Cache is force to make a web call to update features</param>
        public async Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, bool forceUpdateFromWeb, CancellationToken cancellationToken)
        {
            // When forceUpdateFromWeb is true, the cache is never read. A successful fetch still
            // overwrites it.
            if (forceUpdateFromWeb)
            {
                return await GetAvailableFeaturesOnlineAsync(hardwareId, cancellationToken).ConfigureAwait(false);
            } else
            {
                return await GetAvailableFeaturesCachedAsync(hardwareId, cancellationToken).ConfigureAwait(false);
            }
        }
    }
}

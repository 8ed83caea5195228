/*
 * Implements the requested-features storage interface with no backing store: loading logs an error
 * through a shared singleton logger and returns null, and storing throws NotSupportedException.
 */
namespace Licensing
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using PrideZa.Diagnostics;
    using PrideZa.License.Seat;
    using PrideZa.License.Tools;

    internal class RequestedFeaturesStorage : IRequestedFeaturesConfigurationJsonStorage
    {
        private static readonly IIdeaLogger _logger = LogManager.GetLogger(typeof(RequestedFeaturesStorage), LoggerCreationOptions.Singleton);

        public RequestedFeaturesStorage()
        {
        }

        /// <inheritdoc />
        public Dictionary<FeatureId, IRequestedFeature> LoadRequestedFeatures()
        {
            try
            {
                throw new NotSupportedException("Loading of requested features is not supported.");
            }
            catch (Exception exc)
            {
                _logger.LogError("Unable to load requested features", exc);
                // Callers get null rather than an empty dictionary, so they must check before
                // using the result.
                return null;
            }
        }

        /// <inheritdoc />
        public Task StoreRequestedFeaturesAsync(Func<Dictionary<FeatureId, IRequestedFeature>, Task> configureRequestedFeaturesFunc)
        {
            // The method is not async, so the exception reaches the caller at the call itself, not
            // when a returned Task is awaited.
            throw new NotSupportedException("Storing of requested features is not supported.");
        }
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// The available features under the names that 115's licence classes ask for them by.
	/// </summary>
	public static class IAvailableFeaturesCacheExtension
	{
		/// <summary>
		/// The features from the cache, or from the web when the cache has none or an update is
		/// forced (<see cref="IAvailableFeaturesCache.GetAvailableFeaturesAsync"/>).
		/// </summary>
		public static Task<List<IFeature>> GetFeaturesFromCacheOrWebAsync(this IAvailableFeaturesCache availableFeaturesCache, string hardwareId, bool forceUpdateFromWeb, CancellationToken cancellationToken)
		{
			return availableFeaturesCache.GetAvailableFeaturesAsync(hardwareId, forceUpdateFromWeb, cancellationToken);
		}

		/// <summary>
		/// The features as cached (<see cref="IAvailableFeaturesCache.GetAvailableFeaturesCachedAsync"/>).
		/// </summary>
		public static Task<List<IFeature>> GetAvailableFeaturesAsync(this IAvailableFeaturesCache availableFeaturesCache, string hardwareId, CancellationToken cancellationToken)
		{
			return availableFeaturesCache.GetAvailableFeaturesCachedAsync(hardwareId, cancellationToken);
		}
	}
}

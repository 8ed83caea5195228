using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Provides available features, cached or online
	/// </summary>
	public interface IAvailableFeaturesCache
	{
		/// <summary>
		/// Gets features from the cache if available. If not this will be equivalent to <see cref="GetAvailableFeaturesOnlineAsync(string, CancellationToken)"/>
		/// </summary>
		/// <param name="hardwareId">Hardware id. Can be null (returns wildcard features or empty list in that case).</param>
		/// <param name="cancellationToken">Passes cancellation token.</param>
		/// <returns>Available features</returns>
		Task<List<IFeature>> GetAvailableFeaturesCachedAsync(string hardwareId, CancellationToken cancellationToken);

		/// <summary>
		/// Gets the features from network service; updates the cache; may call token refreshing if needed if authorized.
		/// May also give what is in cache if can't receive online.
		/// </summary>
		/// <param name="hardwareId">Hardware id. Can be null (returns wildcard features or empty list in that case).</param>
		/// <param name="cancellationToken">Passes cancellation token.</param>
		/// <returns>Available features</returns>
		Task<List<IFeature>> GetAvailableFeaturesOnlineAsync(string hardwareId, CancellationToken cancellationToken);

		/// <summary>
		/// Gets available features via cached option or online if there can be a significant difference or cache is invalidated.
		/// </summary>
		/// <param name="hardwareId">Hardware id. Can be null (returns wildcard features or empty list in that case).</param>
		/// <param name="forceUpdateFromWeb">Force update from web</param>
		/// <param name="cancellationToken">Passes cancellation token.</param>
		/// <returns>Available features</returns>
		Task<List<IFeature>> GetAvailableFeaturesAsync(string hardwareId, bool forceUpdateFromWeb, CancellationToken cancellationToken);
	}
}

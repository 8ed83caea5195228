using PrideZa.License.Auth;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Enables configuring features
	/// </summary>
	public interface IRequestedFeaturesConfigurator
    {
		/// <summary>
		/// Gets all available features on account and all features and determines which ones were requested by user previously.
		/// </summary>
		/// <param name="forceUpdateFromWeb">Specifies whether to force update data from the network web service. If not specified, cached data may be used.</param>
		/// <param name="cancellationToken">Passes cancellation token.</param>
		Task<Dictionary<FeatureId, IRequestedFeature>> GetAvailableFeaturesAsync(bool forceUpdateFromWeb, CancellationToken cancellationToken);

		/// <summary>
		/// Configures features by getting features from server and allowing user to set the requested features via callback <paramref name="configureFeaturesFunc"/>.
		/// This action automatically updates the JSON file with requested features and emits license updated message and reserves and releases seat as needed.
		/// </summary>
		/// <param name="closeRunningAppsFunc">A callback that allows to close opened applications (done before changing the license stuff).</param>
		/// <param name="configureFeaturesFunc"> A callback that is called with a dictionary of the available features and their availability; the callback is executed inside a mutex and
		/// all subsequent calls to <see cref="GetAvailableFeaturesAsync(bool, CancellationToken)"/> will wait until the user configuration finishes.
		/// The value of <see cref="IRequestedFeature.Requested"/> is used to update the configuration. Please change the value only for features with <see cref="IFeature.CanBeReserved"/> and <see cref="IRequestedFeature.Available"/> equal true.</param>
		/// <param name="embeddedOperationMode">Operation mode (can be embedded)</param>
		/// <param name="forceUpdateFromWeb">Specifies whether to force update data from the network web service.</param>
		Task ConfigureRequestedFeaturesAsync(Func<IList<string>, Task<bool>> closeRunningAppsFunc, Func<Dictionary<FeatureId, IRequestedFeature>, Task> configureFeaturesFunc, EmbeddedOperationMode embeddedOperationMode, bool forceUpdateFromWeb);
    }
}

using PrideZa.License.Seat;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	using FeatureId = PrideZa.License.Seat.FeatureId;

	/// <summary>
	/// Keeps the features the user requested in a JSON file, read by the configurator to mark which
	/// features were requested before.
	/// </summary>
	public interface IRequestedFeaturesConfigurationJsonStorage
	{
		/// <summary>
		/// Loads requested features from JSON file.
		/// </summary>
		Dictionary<FeatureId, IRequestedFeature> LoadRequestedFeatures();

		/// <summary>
		/// Opens the JSON file with requested features and executes a user feature configuration update and save it.
		/// </summary>
		/// <param name="configureRequestedFeaturesFunc">The callback modifying the requested features dictionary.</param>
		Task StoreRequestedFeaturesAsync(Func<Dictionary<FeatureId, IRequestedFeature>, Task> configureRequestedFeaturesFunc);
	}
}

namespace PrideZa.License.Seat
{
	/// <summary>
	/// A feature's id under the name that 115's seat licence client reads it by.
	/// </summary>
	public static class IFeatureExtension
	{
		extension(IFeature feature)
		{
			/// <summary>
			/// The id of the feature (<see cref="IFeature.Id"/>).
			/// </summary>
			public FeatureId FeatureId => feature.Id;
		}
	}
}

namespace PrideZa.License.Seat
{
	/// <summary>
	/// A requested feature's flag under the name that 115's requested features configurator reads it by.
	/// </summary>
	public static class IRequestedFeatureExtension
	{
		extension(IRequestedFeature requestedFeature)
		{
			/// <summary>
			/// Whether the feature is asked for (<see cref="IRequestedFeature.Requested"/>).
			/// </summary>
			public bool Active
			{
				get { return requestedFeature.Requested; }
				set { requestedFeature.Requested = value; }
			}
		}
	}
}

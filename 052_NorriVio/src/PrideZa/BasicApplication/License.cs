namespace PrideZa.BasicApplication
{
	/// <summary>
	/// A licence: the values of its features.
	/// </summary>
	public class License
	{
		public License(LicenseFeatures features)
		{
			this.Features = features;
		}

		public LicenseFeatures Features { get; }
	}
}

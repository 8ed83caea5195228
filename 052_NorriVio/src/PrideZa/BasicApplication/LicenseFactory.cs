namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The program's licence as the licence library reads it. The library is not in the tree: the
	/// licence read here grants no feature.
	/// </summary>
	public static class LicenseFactory
	{
		public static License GetLicense()
		{
			return new License(new LicenseFeatures());
		}
	}
}

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The values of a licence's features, by the feature's number. The licence library that holds
	/// them is not in the tree: no feature has a value, so a check of a feature refuses.
	/// </summary>
	public class LicenseFeatures
	{
		public bool TryGetFeatureValue(int feature, ref object value)
		{
			value = null;
			return false;
		}
	}
}

using PrideZa.BasicApplication;

namespace PrideZa.SMember
{
	/// <summary>
	/// The licence's restrictions as the member module reads them (a licence that allows one design
	/// code only: 50 India, 52 Australia): a feature restricts when the licence holds it. The
	/// licence library is not in the tree, so its features hold no value (LicenseFeatures).
	/// </summary>
	public static class LicenseHelper
	{
		public static bool IsRestricted(int feature)
		{
			object value = null;
			return new LicenseFeatures().TryGetFeatureValue(feature, ref value) && value is bool restricted && restricted;
		}
	}
}

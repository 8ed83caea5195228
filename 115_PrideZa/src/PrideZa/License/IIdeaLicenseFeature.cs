/*
 * A license feature pairs a FeatureId key with a name.
 */
namespace PrideZa.License
{
	public interface IIdeaLicenseFeature
	{
		FeatureId Id
		{
			get;
		}

		string FeatureName
		{
			get;
		}
	}
}

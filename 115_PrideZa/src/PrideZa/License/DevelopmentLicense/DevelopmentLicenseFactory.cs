using PrideZa.License.License;

namespace PrideZa.License.DevelopmentLicense
{
	/// <summary>
	/// Creates the licence client of a development build.
	/// </summary>
	public class DevelopmentLicenseFactory
	{
		public ILicenseDevelopClient CreateLicenseDevelopClient()
		{
			return new LicenseDevelopClient();
		}
	}
}

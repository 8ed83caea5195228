namespace PrideZa.License.License
{
	/// <summary>
	/// The licence client of a development build, which LicenseClient is paired with.
	/// </summary>
	public interface ILicenseDevelopClient
	{
	}
}

namespace PrideZa.License.License
{
	/// <summary>
	/// The licence client of a development build. It grants nothing: a seat comes only from the
	/// seat reservation service.
	/// </summary>
	internal class LicenseDevelopClient : ILicenseDevelopClient
	{
	}
}

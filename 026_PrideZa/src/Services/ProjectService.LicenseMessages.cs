namespace PrideZa.Services
{
	/// <summary>
	/// The project service's piece that holds the licence refusals' hidden message data. The data is
	/// in no file: each gives its key, as a missing string table does, and nothing is decoded.
	/// </summary>
	public partial class ProjectService
	{
		private const string BimLicenseMessageData = "#BimLicenseMessageData";

		private const string UsLicenseMessageData = "#UsLicenseMessageData";

		private const string FranceLicenseMessageData = "#FranceLicenseMessageData";
	}
}

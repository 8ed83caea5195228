namespace PrideZa.License.Service
{
	/// <summary>
	/// Texts of the licence web service calls.
	/// </summary>
	internal static class Resource
	{
		internal static string ErrorLicenseCheckSuccess => "The licence check could not reach the licence web service.";

		internal static string ErrorWsUriNotSet => "The address of the licence web service is not set or cannot be reached.";
	}
}

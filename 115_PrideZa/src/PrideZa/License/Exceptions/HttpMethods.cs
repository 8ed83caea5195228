namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// The HTTP method names that 115's identity model client exception records for a request.
	/// </summary>
	internal static class HttpMethods
	{
		public const string Get = "GET";
	}
}

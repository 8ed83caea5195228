using System;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// The authentication service could not be reached; the request's endpoint, method, address,
	/// body and error go with it in Data.
	/// </summary>
	public class AuthenticationServiceException : Exception
	{
		public AuthenticationServiceException(string message, string endpoint, string method, string address, string requestJson, string error, Exception innerException) : base(message, innerException)
		{
			Data["Endpoint"] = endpoint;
			Data["Method"] = method;
			Data["Address"] = address;
			Data["Request"] = requestJson;
			Data["Error"] = error;
		}
	}
}

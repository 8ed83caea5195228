using System;

namespace PrideZa.License.Service
{
	/// <summary>
	/// Thrown when a licence web service cannot be reached at the address the client was given.
	/// </summary>
	public class WebServiceUriException : Exception
	{
		public WebServiceUriException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

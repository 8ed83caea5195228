using System;

namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// The licence server refused the request and said why (the message it sent); the HTTP error
	/// is the inner exception.
	/// </summary>
	public class WibuReturnValueException : LicenseException
	{
		public WibuReturnValueException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

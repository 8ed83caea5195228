using System;

namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// Thrown when the licence refuses the program: no seat, no licence.
	/// </summary>
	public class LicenseException : Exception
	{
		public LicenseException(string message) : base(message)
		{
		}

		public LicenseException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

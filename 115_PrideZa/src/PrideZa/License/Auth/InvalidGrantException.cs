using System;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// The authentication service refused the grant (an expired or already used refresh token).
	/// </summary>
	public class InvalidGrantException : Exception
	{
		public InvalidGrantException(Exception innerException) : base("The authentication grant is not valid.", innerException)
		{
		}
	}
}

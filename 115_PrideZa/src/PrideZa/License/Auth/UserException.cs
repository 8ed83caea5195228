using System;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// The authentication service refused the user name or password that the user gave.
	/// </summary>
	public class UserException : Exception
	{
		public UserException(Exception innerException) : base("Invalid user name or password.", innerException)
		{
		}
	}
}

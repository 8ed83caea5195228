using System;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// The invalid token exception that 115's error responses throw when the server refuses a
	/// token: an <see cref="InvalidTokenException"/>, so that its handlers recover as its type says.
	/// </summary>
	public class InvalidTokenRecoveryException : InvalidTokenException
	{
		public InvalidTokenRecoveryException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, Exception innerException) : base(invalidityReasonMessage, recoveryType, innerException)
		{
		}
	}
}

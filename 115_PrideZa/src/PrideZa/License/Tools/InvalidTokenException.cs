/*
 * Reports a JWT that failed a check and carries an InvalidTokenRecoveryType for the holder. When a
 * token is given, its text is stored under Data["Token"]. The two shorter constructors forward to
 * the full one, passing null for the missing token or inner exception. Type and RecoveryType
 * return the same value.
 */
using System;

namespace PrideZa.License.Tools
{
	public class InvalidTokenException : Exception
	{
		private readonly InvalidTokenRecoveryType _recoveryType;

		/// <summary>
		/// How the holder of the token recovers: drop it here, or release it on the server too.
		/// </summary>
		public InvalidTokenRecoveryType Type => _recoveryType;

		public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, JwtTokenBase jwtToken, Exception innerException) : base(invalidityReasonMessage, innerException)
		{
			_recoveryType = recoveryType;
			if (jwtToken != null)
			{
				Data.Add("Token", jwtToken.AsString());
			}
		}

		public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, JwtTokenBase jwtToken) : this(invalidityReasonMessage, recoveryType, jwtToken, null)
		{
		}

		public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, Exception innerException) : this(invalidityReasonMessage, recoveryType, null, innerException)
		{
		}

		public InvalidTokenRecoveryType RecoveryType => _recoveryType;
	}
}

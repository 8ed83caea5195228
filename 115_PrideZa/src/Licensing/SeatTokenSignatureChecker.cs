/*
 * Checks that a seat token's JWT signature matches an RSA public key read once from the PEM text
 * in Secret.PublicKey. The constructor converts the BouncyCastle key parameters into .NET
 * RSAParameters and wraps them in an RsaSecurityKey. EnsureSeatTokenIsTrusted then validates the
 * token against that key with audience, issuer and lifetime checks switched off. Any validation
 * failure is rethrown as an InvalidTokenException with recovery type DisposeToken, so callers
 * handle a single exception type.
 */
using IdentityModel;
using IdentityModel.Client;
using PrideZa.License.Common;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using PrideZa.Diagnostics;
using PrideZa.License.Exceptions;

namespace Licensing
{
	internal class SeatTokenSignatureChecker : IJwtSignatureChecker
	{
		#region Fields

		private readonly SecurityKey _securityKey;

		#endregion Fields

		#region ctors

		public SeatTokenSignatureChecker()
		{
			using (var stringReader = new StringReader(Secret.PublicKey))
			{
				var pemReader = new PemReader(stringReader);
				// The cast assumes the PEM holds an RSA public key; if the reader returns some
				// other object type, the cast throws here.
				var rsaKeyParameters = (RsaKeyParameters)pemReader.ReadObject();
				// Without the server's key (Secret holds none) the checker has no key, and every
				// seat token fails EnsureSeatTokenIsTrusted.
				if (rsaKeyParameters != null)
				{
					RSAParameters rsaParameters = DotNetUtilities.ToRSAParameters(rsaKeyParameters);
					_securityKey = new RsaSecurityKey(rsaParameters);
				}
			}
		}

		#endregion ctors

		#region Methods

		public void EnsureSeatTokenIsTrusted(SeatToken seatToken)
		{
			// The shared settings are narrowed so that only the signing key decides whether the
			// token passes.
			TokenValidationParameters validationParameters = JwtTokenSettings.GetParameters();
			validationParameters.IssuerSigningKey = _securityKey;
			validationParameters.ValidateAudience = false;
			validationParameters.ValidateIssuer = false;
			validationParameters.ValidateLifetime = false;

			var handler = new JwtSecurityTokenHandler();
			try
			{
				var array = handler.ValidateToken(seatToken.AsString(), validationParameters, out _);
			}
			catch (Exception e)
			{
				throw new InvalidTokenException(
					invalidityReasonMessage: e.Message,
					recoveryType: InvalidTokenRecoveryType.DisposeToken,
					jwtToken: seatToken,
					innerException: e);
			}
		}

		#endregion Methods
	}
}

/*
 * Holds a raw JWT string and checks its expiry. IsAccessTokenValid decodes the token with
 * JwtSecurityTokenHandler.ReadJwtToken, which parses without checking the signature, and compares
 * the current UTC time with the token's ValidTo, counting the exact expiry instant as still valid.
 */
using System;
using PrideZa.Diagnostics;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;

namespace PrideZa.License.Services
{
    public class AccessToken : TokenBase
    {
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("PrideZa.License.Services.AccessToken", LoggerCreationOptions.Default);

        #region Properties

		private string value = null;
		public string PlainTextValue
		{
			get => value;
			set => this.value = value;
		}

        /// <summary>
        /// Log lines in this class print this form rather than PlainTextValue.
        /// </summary>
        public string AnonymizedValue => Anonymized(PlainTextValue);

		#endregion

		public bool IsAccessTokenValid()
        {
			JwtSecurityToken jwt = GetDecodedToken();

			DateTime now = DateTime.UtcNow;

            // Compare claim time; consider if equal to now is valid
			bool isValid = now <= jwt.ValidTo;
			logger.LogInformation(
                $"{AnonymizedValue}: isValid = {isValid} => now = {now}, " +
                $"validFrom = {jwt.ValidFrom}, " +
                $"validTo = {jwt.ValidTo}");

            return isValid;
		}

		private JwtSecurityToken GetDecodedToken()
		{
            logger.LogDebug($"token: {AnonymizedValue}");
            // A string that is not a well-formed JWT makes ReadJwtToken throw, and that exception
            // passes out through IsAccessTokenValid.
            var jsonToken = new JwtSecurityTokenHandler().ReadJwtToken(PlainTextValue);
			var jwt = jsonToken as JwtSecurityToken;
            logger.LogInformation($"token: {AnonymizedValue}, jwt: {jwt}...");

            return jwt;
		}
	}
}

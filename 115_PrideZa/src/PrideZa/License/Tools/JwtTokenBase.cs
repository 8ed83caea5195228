using System;
using System.Linq;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using PrideZa.License.Tools;
using SyneLin.WsBasicTypes;
using PrideZa.Diagnostics;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Wraps a decoded JWT; the signature is not checked here, only the payload is read.
	/// </summary>
	public abstract class JwtTokenBase : IAnonymizableToken
	{
        JwtSecurityToken jsonWebToken;

        protected abstract string GetTokenAnonymizedValue();
        /// <summary>
        /// A token must always be built from a string, so jsonWebToken is never left unset.
        /// </summary>
        private JwtTokenBase() { }

		public JwtTokenBase(string plainTextValue) 
		{
            var tokenHandler = new JwtSecurityTokenHandler();
            // ReadJwtToken throws if the string is not a well-formed JWT, so a bad token fails at
            // construction.
            jsonWebToken = tokenHandler.ReadJwtToken(plainTextValue);
        }
        static readonly IIdeaLogger logger = IdeaLogger.Initialize($"{nameof(JwtTokenBase)}");

        public string PlainTextValue
        {
            get { return jsonWebToken.RawData; }
        }
        public string AnonymizedValue
        {
            get { return GetTokenAnonymizedValue(); }
        }
        /// <summary>
        /// As <see cref="AnonymizedValue"/>: the name 115's Windows seat storage calls it by.
        /// </summary>
        public string GetAnonymizedToken() => AnonymizedValue;
        /// <summary>
        /// The token's text (<see cref="PlainTextValue"/>), as 115's signature checker and invalid token exception read it.
        /// </summary>
        public string AsString() => PlainTextValue;
        /// <summary>
        /// As <see cref="AsString"/> (115's Windows seat storage).
        /// </summary>
        public string OriginalTokenString => PlainTextValue;
        /// <summary>
        /// The times come from the token handler and are DateTime.MinValue when the claim is
        /// absent.
        /// </summary>
        public DateTime IssuedAt
        {
            get { return jsonWebToken.IssuedAt; }
        }
        public DateTime ValidFrom
        {
            get { return jsonWebToken.ValidFrom; }
        }
        public DateTime ValidTo
        {
            get { return jsonWebToken.ValidTo; }
        }
        public string Id
        {
            get { return jsonWebToken.Id; }
        }
        public string UserAccountId
        {
            // The subject claim holds the user account id.
            get { return jsonWebToken.Subject; }
        }
        public string LicenseId
        {
            get { return GetRequestedJwtPayloadValue("licenseId"); }
        }
        /// <summary>
        /// The seat claim, or null when the token has none; read for logs, so it never throws.
        /// </summary>
        public string Seat
        {
            get { return jsonWebToken.Payload.Claims.FirstOrDefault(claim => claim.Type == "seat")?.Value; }
        }
        public string Email
        {
            get { return jsonWebToken.Payload.Claims.FirstOrDefault(claim => claim.Type == "email")?.Value; }
        }
        public string UserName
        {
            get { return jsonWebToken.Payload.Claims.FirstOrDefault(claim => claim.Type == "name")?.Value; }
        }
        public string Audience
        {
            get { return string.Join(",", jsonWebToken.Audiences); }
        }
        public string Type
        {
            get { return jsonWebToken.Header.Typ; }
        }
        /// <summary>
        /// SHA-1 of the token text: tells tokens apart in logs without showing them.
        /// </summary>
        public string Hash
        {
            get { return Licensing.Sha1Hasher.ComputeSha1Hex(jsonWebToken.RawData); }
        }
        /// <summary>
        /// Returns the first claim with the given type; a missing claim throws
        /// InvalidTokenException with DisposeToken recovery instead of returning null.
        /// </summary>
        protected string GetRequestedJwtPayloadValue(string valueId)
        {
            var tokenItem = jsonWebToken.Payload.Claims.Where(claim => claim.Type == valueId).FirstOrDefault();
            if (tokenItem == null)
            {
                throw new InvalidTokenException($"No item {valueId} found.",InvalidTokenRecoveryType.DisposeToken, this);
            }
            return tokenItem.Value;
        }
    }
}

namespace PrideZa.License.Auth
{
    using PrideZa.License.Tools;

    /// <summary>
    /// Implements IDM's refresh token used for prolonging of the authentication validity.
    /// </summary>
    public class RefreshToken : IAnonymizableToken
    {
        /// <summary>
        /// Readonly and set only through the public constructor, so the value never changes after
        /// construction.
        /// </summary>
        private readonly string plainTextValue;

        /// <summary>
        /// Gets the plain-text value of the token.
        /// </summary>
        public string PlainTextValue
        {
            get
            {
                return plainTextValue;
            }
        }

        /// <summary>
        /// Kept from the token when it is built; see <see cref="ExpirationTime"/>.
        /// </summary>
        private readonly System.DateTime? expirationTime;

        /// <summary>
        /// Gets when the token expires, as the token itself carries it (the exp claim of a token in
        /// JWT form); null for a token that carries no expiry, such as an opaque handle.
        /// </summary>
        public System.DateTime? ExpirationTime
        {
            get
            {
                return expirationTime;
            }
        }

        /// <summary>
        /// Gets anonymized version of the value property.
        /// </summary>
        public string AnonymizedValue
        {
            // Computed on every read from the current token, nothing is cached; use this value in
            // logs instead of the plain text.
            get
            {
                return Licensing.Holder079.Invoke(this);
            }
        }

        /// <summary>
        /// Leaves the value null, for code that builds the instance without passing a value.
        /// </summary>
        private RefreshToken()
        {
        }

        /// <summary>
        /// Tests-related constructor.
        /// </summary>
        /// <param name="plainTextValue">Plain text value of the new token.</param>
        public RefreshToken(string plainTextValue)
        {
            this.plainTextValue = plainTextValue;

            var handler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();
            if (!string.IsNullOrEmpty(plainTextValue) && handler.CanReadToken(plainTextValue))
            {
                System.DateTime validTo = handler.ReadJwtToken(plainTextValue).ValidTo;
                expirationTime = validTo == System.DateTime.MinValue ? null : validTo;
            }
        }
    }
}

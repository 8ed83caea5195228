using Microsoft.IdentityModel.Tokens;

namespace PrideZa.License.Common
{
	/// <summary>
	/// The validation settings that a licence token check starts from; the caller adds its signing
	/// key and turns off what it does not check.
	/// </summary>
	internal static class JwtTokenSettings
	{
		internal static TokenValidationParameters GetParameters()
		{
			return new TokenValidationParameters
			{
				RequireSignedTokens = true,
				ValidateIssuerSigningKey = true,
			};
		}
	}
}

namespace PrideZa.License.Auth
{
	/// <summary>
	/// The access token's text under the name that 115's Windows credential storage reads it by.
	/// </summary>
	public static class AccessTokenExtension
	{
		extension(AccessToken accessToken)
		{
			/// <summary>
			/// The token's text (<see cref="Tools.JwtTokenBase.PlainTextValue"/>).
			/// </summary>
			public string Value => accessToken.PlainTextValue;
		}
	}
}

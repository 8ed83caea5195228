namespace PrideZa.License.Auth
{
	/// <summary>
	/// The refresh token under the names that 115's authentication client builds and reads it by.
	/// </summary>
	public static class RefreshTokenExtension
	{
		extension(RefreshToken refreshToken)
		{
			/// <summary>
			/// The token's text (<see cref="RefreshToken.PlainTextValue"/>).
			/// </summary>
			public string Value => refreshToken.PlainTextValue;
		}

		extension(RefreshToken)
		{
			/// <summary>
			/// The token of the text that the server sent.
			/// </summary>
			public static RefreshToken Create(string plainTextValue) => new RefreshToken(plainTextValue);
		}
	}
}

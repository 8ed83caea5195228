using PrideZa.License.Auth;

namespace Licensing
{
	/// <summary>
	/// The refresh token's form for logs: the SHA-1 of its value, never the value itself.
	/// </summary>
	internal static class Holder079
	{
		internal static string Invoke(RefreshToken refreshToken)
		{
			return refreshToken.PlainTextValue == null ? null : Sha1Hasher.ComputeSha1Hex(refreshToken.PlainTextValue);
		}
	}
}

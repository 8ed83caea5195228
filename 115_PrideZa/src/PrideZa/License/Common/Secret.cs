namespace PrideZa.License.Common
{
	/// <summary>
	/// The licence server's public key (PEM) that seat tokens are checked against. The key is the
	/// server's and is not part of this source, so none is written here: without it the seat token
	/// signature checker holds no key and no seat token is trusted.
	/// </summary>
	internal static class Secret
	{
		internal const string PublicKey = "";
	}
}

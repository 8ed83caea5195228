using System.Security.Cryptography;
using System.Text;

namespace CI.Common.Tools
{
	/// <summary>
	/// Makes hashes of texts.
	/// </summary>
	public static class HashGenerator
	{
		/// <summary>Returns the SHA-256 hash of the text's UTF-8 bytes, as lower-case hex digits.</summary>
		public static string GetHashSha256(string text)
		{
			using (var sha = SHA256.Create())
			{
				var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
				var hex = new StringBuilder(hash.Length * 2);
				foreach (byte b in hash)
				{
					hex.Append(b.ToString("x2"));
				}

				return hex.ToString();
			}
		}
	}
}

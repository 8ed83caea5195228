using System.Security.Cryptography;
using System.Text;

namespace CI.Common.Tools
{
	/// <summary>
	/// Makes random keys of letters and digits.
	/// </summary>
	public static class KeyGenerator
	{
		private const string Characters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

		/// <summary>Returns a random key of the given length, from a cryptographic source.</summary>
		public static string GetUniqueKey(int size)
		{
			var data = new byte[size];
			using (var random = new RNGCryptoServiceProvider())
			{
				random.GetBytes(data);
			}

			var key = new StringBuilder(size);
			foreach (byte b in data)
			{
				key.Append(Characters[b % Characters.Length]);
			}

			return key.ToString();
		}
	}
}
